using UnityEngine;

/// <summary>
/// Holds helmet materials for use by other components. Its Start and Update bodies are empty.
/// </summary>
public class JumperMaterials : MonoBehaviour {

    public Material[] helmetMaterials;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
