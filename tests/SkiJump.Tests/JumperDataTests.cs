/*
 * Builds only the boot-scene objects the jumper needs, dresses the player's jumper in the chosen
 * equipment and checks the materials it wears. It then checks that a spectator jumper leaves the
 * active jumper unchanged and that removing the jumper clears it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JumperDataTests
{
    [Fact]
    public void TheJumperWearsTheEquipmentThePlayerChose()
    {
        // What the boot scene's Loader makes of these prefabs (the physics body the jumper spawns asks TrackData).
        EngineHost.Reset();
        EngineHost.Build(() =>
        {
            new GameObject("SaveData", typeof(SaveData));
            new GameObject("TrackData", typeof(TrackData));
            Object.Instantiate(Parts.SkiJumperDataPrefab());
        });
        SaveData.Instance().setSuitIndex(3);
        SaveData.Instance().setGlovesIndex(4);
        SaveData.Instance().setBootsIndex(5);
        SaveData.Instance().setHelmetIndex(6);
        SaveData.Instance().setSkisIndex(7);

        GameObject jumper = SkiJumperData.Instance().LoadSkiJumper(0);

        JumperMaterials items = SkiJumperData.Instance().GetComponent<JumperMaterials>();
        Material[] chosen = { items.helmetMaterials[6], items.suitMaterials[3], items.glovesMaterials[4], items.bootsMaterials[5], items.skisMaterials[7] };
        Material[] worn = jumper.GetComponentsInChildren<Renderer>().SelectMany(r => r.sharedMaterials).ToArray();
        // Sorting both by name compares them as collections with counts. Renderer order does not
        // matter, but any extra or missing material fails, so the index set for each slot must
        // pick exactly these five.
        Assert.Equal(chosen.OrderBy(m => m.name), worn.OrderBy(m => m.name));
        Assert.Same(jumper.GetComponent<SkiJumper>(), SkiJumperData.Instance().GetActiveSkiJumper());

        GameObject spectatorPoint = new GameObject("Spectator");
        // A spectator jumper placed at its own point does not become the active jumper.
        SkiJumperData.Instance().LoadNPCSkiJumper(5, new SkiJumperData.Costume(0, 0, 0, 0, 1), spectatorPoint.transform);
        Assert.Same(jumper.GetComponent<SkiJumper>(), SkiJumperData.Instance().GetActiveSkiJumper());

        SkiJumperData.Instance().RemoveSkiJumper();
        Assert.Null(SkiJumperData.Instance().GetActiveSkiJumper());
        // The profile screen redresses the jumper when the unload after this disables it.
        SaveData.Instance().dressInCurrentCostume();
    }
}
