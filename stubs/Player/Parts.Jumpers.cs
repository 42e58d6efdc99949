// Stand-in for the skiJumperData prefab: the jumper models (rig, body and skis renderers, physics body) and the item materials.
using UnityEngine;

public static partial class Parts
{
    /// <summary>ItemsData has this many tiers of each item.</summary>
    const int JumperItemTiers = 16;

    /// <summary>
    /// Loader's skiJumperData prefab: SkiJumperData with its six jumpers (0 the game jumper) and a
    /// JumperMaterials with one blank material per item tier. Made while a scene is built, like every part.
    /// </summary>
    public static GameObject SkiJumperDataPrefab()
    {
        GameObject root = new GameObject("SkiJumperData");
        JumperMaterials items = root.AddComponent<JumperMaterials>();
        items.helmetMaterials = JumperItemMaterials("Helmet");
        items.suitMaterials = JumperItemMaterials("Suit");
        items.glovesMaterials = JumperItemMaterials("Gloves");
        items.bootsMaterials = JumperItemMaterials("Boots");
        items.skisMaterials = JumperItemMaterials("Skis");

        SkiJumperData data = root.AddComponent<SkiJumperData>();
        data.mySkiJumperPrefabs = new GameObject[6];
        for (int i = 0; i < data.mySkiJumperPrefabs.Length; i++)
        {
            data.mySkiJumperPrefabs[i] = JumperPrefab(i, items);
        }
        return EngineHost.Prefab(root);
    }

    static Material[] JumperItemMaterials(string aItem)
    {
        Material[] materials = new Material[JumperItemTiers];
        for (int i = 0; i < materials.Length; i++)
        {
            materials[i] = new Material { name = aItem + " " + i };
        }
        return materials;
    }

    /// <summary>
    /// A rigged jumper in tier 0 items: body (helmet, suit, gloves, boots slots) and skis renderers,
    /// the bones JumperBones names, an Animator. Jumper 0 also carries SkiJumper and its physics body.
    /// </summary>
    static GameObject JumperPrefab(int aIndex, JumperMaterials aItems)
    {
        GameObject jumper = new GameObject("SkiJumper" + aIndex);
        jumper.AddComponent<Animator>();

        GameObject body = JumperPart(jumper, "Body", Vector3.zero);
        body.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { aItems.helmetMaterials[0], aItems.suitMaterials[0], aItems.glovesMaterials[0], aItems.bootsMaterials[0] };
        GameObject skis = JumperPart(jumper, "Skis", Vector3.zero);
        skis.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { aItems.skisMaterials[0] };

        JumperBones bones = jumper.AddComponent<JumperBones>();
        bones.myBodyPartHead = JumperPart(jumper, "Head", new Vector3(0.0f, 1.7f, 0.0f));
        bones.myBodyPartLeftFoot = JumperPart(jumper, "LeftFoot", new Vector3(-0.1f, 0.05f, 0.0f));
        bones.myBodyPartRightFoot = JumperPart(jumper, "RightFoot", new Vector3(0.1f, 0.05f, 0.0f));
        bones.myBodyPartRightShoulder = JumperPart(jumper, "RightShoulder", new Vector3(0.2f, 1.45f, 0.0f));
        bones.myBodyPartLeftArm = JumperPart(jumper, "LeftArm", new Vector3(-0.25f, 1.2f, 0.0f));
        bones.myBodyPartRightHand = JumperPart(jumper, "RightHand", new Vector3(0.3f, 0.85f, 0.0f));

        if (aIndex == 0)
        {
            GameObject physics = new GameObject("SkiJumperPhysics");
            physics.AddComponent<Rigidbody>().mass = 70.0f; // a jumper's weight, which the game's forces push
            physics.AddComponent<SkiJumperPhysics>();

            SkiJumper skiJumper = jumper.AddComponent<SkiJumper>();
            skiJumper.myPhysicsPrefab = EngineHost.Prefab(physics);
            skiJumper.myBodyObject = body;
            skiJumper.mySkisObject = skis;
        }
        return EngineHost.Prefab(jumper);
    }

    static GameObject JumperPart(GameObject aJumper, string aName, Vector3 aLocalPosition)
    {
        GameObject part = new GameObject(aName);
        part.transform.SetParent(aJumper.transform, false);
        part.transform.localPosition = aLocalPosition;
        return part;
    }
}
