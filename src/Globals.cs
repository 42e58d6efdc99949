/*
 * Holds scene ids, unit conversions and a shared instance that stores screen sizes. The instance
 * is whichever Globals woke most recently.
 */
using UnityEngine;


public class Globals : MonoBehaviour
{
	public enum Scene
	{
		BOOT_LOADER = 0,
		FE,
		GAME,
		RESEARCH
	};

	public Vector2  myScreenSize = new Vector2(0.0f, 0.0f);
	public Vector2  myScreenWorldSize = new Vector2(0.0f, 0.0f);

	static Globals s_instance = null;
	public static float MPS_TO_KPH(float x)
	{
		return x * 3.6f;
	}

	public static float KPH_TO_MPS(float x)
	{
		// 0.2777778 is 1/3.6, the inverse of MPS_TO_KPH.
		return x * 0.2777778f;
	}

	public static float deltaTime()
	{
		return GameManager.deltaTime();
	}

	public static float sessionTimeMinutes()
	{
		// Real time since startup, unaffected by time scaling.
		return Time.realtimeSinceStartup/60.0f;
	}

	void Awake()
	{
		s_instance = this;
	}

	public static Globals Instance()
	{
		return s_instance;
	}

	void Update()
	{
	}
}
