/*
 * Gives the strip its own tinted copy of its material, hides it beyond DrawDistance, and fades its
 * alpha linearly over the last FadeRange units, with no sprite-sheet cells.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CrowdStrip : MonoBehaviour
{
	//
	// local members
	//
    private Renderer			rend;
	private Material			mat;
	private Color				matcol;
	private int					fadeStart;
	private Camera m_Camera;
	
	//
	// global members
	//
	[ColorUsageAttribute( false, true, 0f, 2f, 0f, 2f)]
	public Color Tint = Color.white;
	
	[Range(1, 10000)]
	public int DrawDistance = 40;
	
	[Range(1, 1000)]
	public int FadeRange = 10;

	//
	// Use this for initialization
	//
	void Start()
	{
		rend = GetComponent<Renderer>();

		mat = new Material(rend.sharedMaterial);
		matcol = Tint;
		mat.color = matcol;
		rend.sharedMaterial = mat;

		fadeStart = DrawDistance - FadeRange;

		m_Camera = Camera.main;
	}

	void Update()
	{
		Vector3 camera = m_Camera.transform.position;
		float distance = Vector3.Distance(transform.position, camera);
		
		if (distance > DrawDistance)
		{
			rend.enabled = false;
			return;
		}
		
		rend.enabled = true;
		// With the defaults fadeStart is 30, so at distance 35 alpha is (40 - 35) / 10 = 0.5.
		matcol.a = (distance < fadeStart) ? 1.0f : (DrawDistance - distance) / FadeRange;
		mat.color = matcol;
	}

}
