// Stand-in for the profile editor's flag list items as the scene would hold them (ComponentProfileEditFlag).
using UnityEngine;
using UnityEngine.UI;

public static partial class Parts
{
    /// <summary>The flag list item: a RectTransform with ComponentProfileEditFlag and its flag Image child.</summary>
    public static GameObject FlagItemPrefab()
    {
        GameObject item = new GameObject("FlagItem");
        item.AddComponent<RectTransform>().sizeDelta = new Vector2(160f, 100f);
        ComponentProfileEditFlag flag = item.AddComponent<ComponentProfileEditFlag>();
        GameObject image = new GameObject("Flag");
        image.AddComponent<RectTransform>().SetParent(item.transform, false);
        flag.myFlagImage = image.AddComponent<Image>();
        return EngineHost.Prefab(item);
    }

    /// <summary>One flag item per country below MAX under the list's container, in country order, as the scene holds them.</summary>
    public static void FillFlagList(CustomScrollRect2 aList)
    {
        GameObject prefab = FlagItemPrefab();
        for (NationData.Country c = 0; c < NationData.Country.MAX; c++)
        {
            GameObject item = Object.Instantiate(prefab, aList.myChildContainer.transform);
            item.name = "Flag" + c;
            item.GetComponent<ComponentProfileEditFlag>().myNation = c;
        }
    }
}
