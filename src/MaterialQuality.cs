/*
 * On Start swaps the renderer's shared materials for the low-quality set at quality levels below 2
 * and for the standard set otherwise; an empty array keeps the current materials.
 */
using UnityEngine;

public class MaterialQuality : MonoBehaviour 
{
    public Material[] standardMaterials;
    public Material[] lowQualityMaterials;

    //
    // Use this for initialization
    //
    void Start () 
        {
        var objRenderer = GetComponent<Renderer>();

        if (QualitySettings.GetQualityLevel() < 2)
            {
            if (lowQualityMaterials.Length > 0)
                objRenderer.sharedMaterials = lowQualityMaterials;
            }

        else
            {
            if (standardMaterials.Length > 0)
                objRenderer.sharedMaterials = standardMaterials;

            }
        }
}
