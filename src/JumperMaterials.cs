using UnityEngine;

/// <summary>
/// Holds the item materials, one per tier of each item, for SkiJumperData to dress the jumpers in.
/// Its Start and Update bodies are empty.
/// </summary>
public class JumperMaterials : MonoBehaviour {

    public Material[] helmetMaterials;
    public Material[] suitMaterials;
    public Material[] glovesMaterials;
    public Material[] bootsMaterials;
    public Material[] skisMaterials;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
