using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One nation in the profile editor's flag list; shows that nation's flag.
/// </summary>
public class ComponentProfileEditFlag : CustomScrollRectComponent
{
    public NationData.Country myNation;
    public Image myFlagImage;

    void Start()
    {
        myFlagImage.sprite = NationData.Instance().GetFlag(myNation);
    }
}
