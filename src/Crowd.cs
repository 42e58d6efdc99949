/*
 * Gives each crowd sprite its own copy of its material showing one random cell of a Columns by
 * Rows sheet, then each frame hides it beyond DrawDistance and fades its alpha linearly over the
 * last FadeRange units.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Crowd : MonoBehaviour
{
	//
	// local members
	//
    private Renderer			rend;
	private Material			mat;
	private Color				matcol;
	private Vector2				size;
	private int					frameCount;
	private int					fadeStart;
	private Camera m_Camera;

	//
	// global members
	//
	[Range(1, 64)]
	public int Columns = 2;

	[Range(1, 64)]
	public int Rows = 2;

	[ColorUsageAttribute( false, true, 0f, 2f, 0f, 2f)]
	public Color Tint = Color.white;

	[Range(1, 360)]
	public int AngleRange = 10;

	[Range(1, 10000)]
	public int DrawDistance = 100;
	
	[Range(1, 1000)]
	public int FadeRange = 10;

	void Start()
	{
		rend = GetComponent<Renderer>();

		mat = new Material(rend.sharedMaterial);
		matcol = Tint;
		mat.color = matcol;
		rend.sharedMaterial = mat;

		size = new Vector2(1.0f / Columns, 1.0f / Rows);

		// The int Range excludes its upper bound, so with the default 2x2 sheet offset is 0 to 3.
		int offset = Random.Range(0, Rows * Columns);
		// Cells count left to right from the top row: offset 3 on a 2x2 sheet gives x = 1 * 0.5 =
		// 0.5 and y = 1 - 2 * 0.5 = 0, the bottom-right cell.
		mat.SetTextureOffset("_MainTex", new Vector2(offset % Columns * size.x, 1.0f - (1 + offset / Columns) * size.y));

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
		// With the defaults fadeStart is 90, so at distance 95 alpha is (100 - 95) / 10 = 0.5, and
		// it reaches 1 at 90.
		matcol.a = (distance < fadeStart) ? 1.0f : (DrawDistance - distance) / FadeRange;
		mat.color = matcol;
	}
}
