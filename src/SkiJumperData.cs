using UnityEngine;

/// <summary>
/// Loads the jumpers and dresses them in item materials: the player's jumper (0 in the game, 1 in the
/// menu), the podium jumpers (2-4) and the spectator (5). The materials come from the JumperMaterials
/// on the same object. Access goes through Instance(), which is set in Awake.
/// </summary>
public class SkiJumperData : MonoBehaviour
{
    /// <summary>
    /// HELMET to BOOTS are also the material slots of a jumper's body renderer; SKIS is the skis
    /// renderer.
    /// </summary>
    public enum ItemMaterial
    {
        HELMET = 0,
        SUIT,
        GLOVES,
        BOOTS,
        SKIS,
    }

    /// <summary>
    /// The tier index of each item a jumper wears. The constructor order is the one
    /// SaveData.getCostume passes.
    /// </summary>
    public class Costume
    {
        public Costume(int aSuitIndex, int aGlovesIndex, int aBootsIndex, int aHelmetIndex, int aSkisIndex)
        {
            mySuitIndex = aSuitIndex;
            myGlovesIndex = aGlovesIndex;
            myBootsIndex = aBootsIndex;
            myHelmetIndex = aHelmetIndex;
            mySkisIndex = aSkisIndex;
        }

        public int mySuitIndex;
        public int myGlovesIndex;
        public int myBootsIndex;
        public int myHelmetIndex;
        public int mySkisIndex;
    }

    static SkiJumperData s_instance = null;

    /// <summary>
    /// Indexed by the number LoadSkiJumper and LoadNPCSkiJumper take. Only 0 carries a SkiJumper.
    /// In each jumper the first skinned renderer is the body and the second is the skis.
    /// </summary>
    public GameObject[] mySkiJumperPrefabs;

    JumperMaterials myItemMaterials;

    /// <summary>
    /// The player's jumper from the last LoadSkiJumper, which SetItem dresses.
    /// </summary>
    GameObject myLoadedJumper;

    void Awake()
    {
        s_instance = this;
        myItemMaterials = GetComponent<JumperMaterials>();
    }

    public static SkiJumperData Instance()
    {
        return s_instance;
    }

    /// <summary>
    /// Makes the player's jumper at the root, so the game jumper can keep itself across scene loads,
    /// and dresses it in the saved costume before its Start runs.
    /// </summary>
    public GameObject LoadSkiJumper(int aIndex)
    {
        myLoadedJumper = Instantiate(mySkiJumperPrefabs[aIndex]);
        Dress(myLoadedJumper, SaveData.Instance().getCostume());
        return myLoadedJumper;
    }

    /// <summary>
    /// Makes a jumper under aTransform, so it stands there and goes with the scene. The player's
    /// jumper stays the loaded one.
    /// </summary>
    public GameObject LoadNPCSkiJumper(int aIndex, Costume aCostume, Transform aTransform)
    {
        GameObject jumper = Instantiate(mySkiJumperPrefabs[aIndex], aTransform);
        Dress(jumper, aCostume);
        return jumper;
    }

    public void RemoveSkiJumper()
    {
        if (myLoadedJumper)
        {
            Destroy(myLoadedJumper);
        }
        myLoadedJumper = null;
    }

    /// <summary>
    /// Null when no jumper is loaded or the loaded one is the menu jumper.
    /// </summary>
    public SkiJumper GetActiveSkiJumper()
    {
        if (myLoadedJumper)
        {
            return myLoadedJumper.GetComponent<SkiJumper>();
        }
        return null;
    }

    /// <summary>
    /// Does nothing when no jumper is loaded, as during the unload after RemoveSkiJumper.
    /// </summary>
    public void SetItem(ItemMaterial aItem, int aIndex)
    {
        if (myLoadedJumper)
        {
            PutOn(myLoadedJumper, aItem, aIndex);
        }
    }

    /// <summary>
    /// False hides the body, for the first-person camera inside it; the skis stay drawn.
    /// </summary>
    public void EnableActiveSkiJumperRendering(bool aEnable)
    {
        foreach (Renderer bodyRenderer in GetActiveSkiJumper().myBodyObject.GetComponentsInChildren<Renderer>())
        {
            bodyRenderer.enabled = aEnable;
        }
    }

    public void SkisZWrite(bool aEnable)
    {
        GetActiveSkiJumper().mySkisObject.GetComponent<Renderer>().material.SetInt("_ZWrite", aEnable ? 1 : 0);
    }

    void Dress(GameObject aJumper, Costume aCostume)
    {
        PutOn(aJumper, ItemMaterial.HELMET, aCostume.myHelmetIndex);
        PutOn(aJumper, ItemMaterial.SUIT, aCostume.mySuitIndex);
        PutOn(aJumper, ItemMaterial.GLOVES, aCostume.myGlovesIndex);
        PutOn(aJumper, ItemMaterial.BOOTS, aCostume.myBootsIndex);
        PutOn(aJumper, ItemMaterial.SKIS, aCostume.mySkisIndex);
    }

    /// <summary>
    /// Replaces one slot in this jumper's own material list, so the material assets and the other
    /// jumpers are left as they are.
    /// </summary>
    void PutOn(GameObject aJumper, ItemMaterial aItem, int aIndex)
    {
        SkinnedMeshRenderer[] renderers = aJumper.GetComponentsInChildren<SkinnedMeshRenderer>(true);
        Renderer itemRenderer = renderers[0];
        int slot = (int)aItem;
        if (aItem == ItemMaterial.SKIS)
        {
            itemRenderer = renderers[1];
            slot = 0;
        }

        Material[] materials = itemRenderer.sharedMaterials;
        materials[slot] = GetItemMaterials(aItem)[aIndex];
        itemRenderer.sharedMaterials = materials;
    }

    Material[] GetItemMaterials(ItemMaterial aItem)
    {
        switch (aItem)
        {
            case ItemMaterial.HELMET: return myItemMaterials.helmetMaterials;
            case ItemMaterial.SUIT: return myItemMaterials.suitMaterials;
            case ItemMaterial.GLOVES: return myItemMaterials.glovesMaterials;
            case ItemMaterial.BOOTS: return myItemMaterials.bootsMaterials;
            default: return myItemMaterials.skisMaterials;
        }
    }
}
