/*
 * Simulates a wandering wind for a round and shows it with an arrow, its shadow and a label that
 * fade in after enabling. Each frame the target angle may take a small random step, and the
 * current rotation eases toward it at a randomly re-picked rate. In pro mode, a jumper exposed to
 * wind has the camera rolled by the wind's sideways component. Other code reads the wind through
 * the static Instance, set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

using UnityEngine.UI;

public class Wind : MonoBehaviour {

	// Global access
	static Wind s_instance = null;

	private float myWindAngle;

	private float myWindStrength;
	private float myWindTargetAngle;
	private float myWindTargetTime;
	private float myWindNoiseTime;

	private Quaternion myCurrentRotation;
	private Quaternion myTargetRotation;

	/// <summary>
	/// Easing fraction per frame; it stays zero until the first noise tick 0.1–0.4 s in, so the
	/// arrow holds still at first.
	/// </summary>
	private float myWindLerpT;

	public MeshRenderer myWindArrow;
	public MeshRenderer myWindArrowShadow;

	private Color myWindArrowColor;
	private Color myWindArrowShadowColor;

	private Color myWindTextColor;

	public Text myWindText;

	private float myEnableTime;

	void Awake()
	{
		s_instance = this;
	}

	void OnDestroy()
	{
		s_instance = null;
	}
	
	// Get the ready-instantiated Instance
	public static Wind Instance()
	{
		return s_instance;
	}

	void OnEnable()
	{
        if (myWindArrow.material && myWindArrowShadow.material)
        {
			myWindArrowColor = myWindArrow.material.GetColor("_Color");
			myWindArrowShadowColor = myWindArrowShadow.material.GetColor("_Color");
			myWindTextColor = myWindText.color;
        }
		myEnableTime = 0.0f;
		UpdateColor();
	}

	void UpdateColor()
	{
        if (myWindArrow.material && myWindArrowShadow.material)
        {
			// Cubic ease-in of alpha: 0.5 s after enabling, colors show at 0.125 of their base
			// alpha, reaching full alpha at 1 s.
			float fade = myEnableTime * myEnableTime * myEnableTime;

			Color arrowColor = new Color(myWindArrowColor.r, myWindArrowColor.g, myWindArrowColor.b, myWindArrowColor.a * fade);
			myWindArrow.material.SetColor("_Color", arrowColor);
			Color arrowShadowColor = new Color(myWindArrowShadowColor.r, myWindArrowShadowColor.g, myWindArrowShadowColor.b, myWindArrowShadowColor.a * fade);
			myWindArrowShadow.material.SetColor("_Color", arrowShadowColor);
			Color arrowTextColor = new Color(myWindTextColor.r, myWindTextColor.g, myWindTextColor.b, myWindTextColor.a * fade);
			myWindText.color = arrowTextColor;
        }
	}

	void Start()
	{
		// Setup Initial Values
		myWindTargetAngle = myWindAngle = Random.Range(0.0f,360.0f);
		myCurrentRotation = Quaternion.Euler(40,0,myWindAngle);

		// Set Target
		GetRandomWindAngle();

		// Lerp
		myWindTargetTime = Random.Range(0.2f,0.8f);
		myWindNoiseTime = Random.Range(0.1f,0.4f);

		// Strength
		myWindStrength = Random.Range(0.25f,1.0f);

		SetWindText();
	}

	void SetWindText()
	{
		// Strength is drawn from 0.25–1; for example, 0.5 falls in the moderate band.
		if(myWindStrength < 0.33f)
		{
			myWindText.text = LocalizedTextManager.Instance().GetString("TEXT_WIND_CALM");
		}
		else if(myWindStrength < 0.66f)
		{
			myWindText.text = LocalizedTextManager.Instance().GetString("TEXT_WIND_MODERATE");
		}
		else
		{
			myWindText.text = LocalizedTextManager.Instance().GetString("TEXT_WIND_STRONG");
		}
	}

	void Update()
	{
		// Update fade-on
		if(myEnableTime < 1.0f)
		{
			myEnableTime += 1.0f * Time.deltaTime;
			if(myEnableTime > 1.0f)
			{
				myEnableTime = 1.0f;
			}
			UpdateColor();
		}

		// Update wind changes
		ChangeWindOverTime();

		if(SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO && SkiJumperData.Instance().GetActiveSkiJumper() && SkiJumperData.Instance().GetActiveSkiJumper().isExposedToWind())
		{
			Quaternion windQuat = GetWindAngleQuat();
			Vector3 windAngle = windQuat * Vector3.up;
			// Rolls against the wind's sideways component, scaled by strength: 16 × 0.5 / 60 ≈
			// 0.13 per frame at 60 fps.
			GameCamera.Instance().AddCameraWindRoll( -windAngle.x, Time.deltaTime * (16.0f * myWindStrength));
		}
	}

	#region Public Accessors

	public Quaternion GetWindAngleQuat()
	{
		return myCurrentRotation;
	}

	public Vector3 GetWindAsDirectionVector()
	{
		return GetWindAngleQuat() * Vector3.up;
	}

	public float GetWindAngle()
	{
		return myCurrentRotation.eulerAngles.z;
	}

	public float GetWindStrength()
	{
		return myWindStrength;
	}
	#endregion

	#region Protected
	void ChangeWindOverTime()
	{
		// Change Wind Angle
		myWindTargetTime -= Time.deltaTime;
		if(myWindTargetTime < 0.0f)
		{
			// Pick a potential Change
			// Avoid having more than 15 degrees of variation
			GetRandomWindAngle();
			myWindTargetTime = Random.Range(0.2f,0.8f);
		}

		// Check for noise
		myWindNoiseTime -= Time.deltaTime;
		if(myWindNoiseTime < 0.0f)
		{
			myWindLerpT = Random.Range(0.01f, 0.1f);
			myWindNoiseTime = Random.Range(0.1f,0.4f);
		}

		// Lerp One
		myCurrentRotation = Quaternion.Lerp(myCurrentRotation, myTargetRotation, myWindLerpT);

		// Update Arrow
		Quaternion correct = Quaternion.Euler(0,0,-90);
		// Composed with the parent's rotation, so setting the world rotation still keeps the arrow
		// relative to its holder.
		myWindArrow.transform.rotation = myWindArrow.transform.parent.transform.rotation * myCurrentRotation * correct;
	}

	void GetRandomWindAngle()
	{
		float leftLimit = Random.Range(-15.0f,-5.0f);
		float rightLimit = Random.Range(5.0f,15.0f);

		// Each step stays within ±15 degrees; Mathf.Repeat wraps the sum into 0–360, so 355 + 10
		// becomes 5.
		float angleChange = Random.Range(leftLimit,rightLimit);
		myWindTargetAngle = Mathf.Repeat(myWindTargetAngle + angleChange, 360);
		myTargetRotation = Quaternion.Euler(40,0,myWindTargetAngle);
	}
	#endregion
}
