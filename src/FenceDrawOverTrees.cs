using UnityEngine;

public class FenceDrawOverTrees : MonoBehaviour 
{

	//
	// Use this for initialization
	//
	void Start () 
	{
		// since we can't create the objects at runtime, I simply drew "this" object over the tree zone.
		if (gameObject.GetComponent<MeshRenderer>().sharedMaterials.Length > 1)
		{
			// Only the second material slot is moved; a renderer with a single material is left
			// unchanged.
			Material mat = gameObject.GetComponent<MeshRenderer>().sharedMaterials[1];
			// One past the transparent queue, so it draws after the transparent trees.
			mat.renderQueue = (int)UnityEngine.Rendering.RenderQueue.Transparent + 1;
			mat.SetInt("_ZWrite", 1);  // let's assume it's draw last so we want to write to zbuffer.
		}
	}
}
