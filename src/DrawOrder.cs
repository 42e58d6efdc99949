/*
 * Gives the renderer private copies of its shared materials and sets each copy's render queue to
 * the chosen group value plus renderOffset. The copies are destroyed along with the component.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DrawOrder : MonoBehaviour
{
	//
	// local enums
	//
    public enum CustomRenderQueueGroup
    {
		Default = (-1), 
		Background = 1000, 
		Geometry = 2000, 
		Alpha = 2450, 
		TreeWall = 2800, 
		Transparent = 3000, 
		Overlay = 4000,
	}
	
	//
	// local members
	//
    private int					vOffset;
    private Renderer			vRend;
	private Material[]			vMats;
	private DrawOrder.CustomRenderQueueGroup vGroup = DrawOrder.CustomRenderQueueGroup.Default;
	
	//
	// global members
	//
    public DrawOrder.CustomRenderQueueGroup renderGroup = DrawOrder.CustomRenderQueueGroup.Default;

	[Range(-100, 100)]
    public int renderOffset = 0;

	//
	// Use this for initialization
	//
	void Start()
	{
		vRend = GetComponent<Renderer>();

		vMats = vRend.sharedMaterials;
		// Copying first keeps the queue change off other renderers that share the same materials.
		for (int i = 0; i < vMats.Length; i++)
			vMats[i] = new Material(vMats[i]);
		vRend.sharedMaterials = vMats;

		SetDrawOrder();
	}

	// the copies made in Start go with this renderer
	void OnDestroy()
	{
		for (int i = 0; vMats != null && i < vMats.Length; i++)
			DestroyImmediate(vMats[i]);
	}

	private void SetDrawOrder()
	{
		for (int i = 0; i < vMats.Length; i++)
			vMats[i].renderQueue = (int)renderGroup + renderOffset;

	}
}
