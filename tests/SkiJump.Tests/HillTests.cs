/*
 * Checks the hill and cup data three ways: the ordinal text for a finishing place, which hill each
 * cup of a new career holds in each event, and the quick-jump list the player scrolls and plays
 * from. The first two tests build only the components they need on a reset engine. The quick-jump
 * test boots the whole game into a temporary folder and drives it with taps, drags and waits.
 * Swipe always waits for the list to settle, so the selected index it leaves behind is final.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine;
using Xunit;

public class HillTests
{
    [Fact]
    public void PlaceStringsAreEnglishOrdinals()
    {
        EngineHost.Reset();
        CupData cupData = new GameObject("cupData").AddComponent<CupData>();

        // The teens and their hundreds take "th" even though they end in 1, 2 or 3, so 11 gives
        // 11th and 111 gives 111th. Numbers such as 21 and 101 take their last digit's suffix.
        int[] places = { 1, 2, 3, 4, 11, 12, 13, 21, 22, 23, 101, 111, 112 };
        string[] expected = { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "21st", "22nd", "23rd", "101st", "111th", "112th" };
        for (int i = 0; i < places.Length; i++)
        {
            Assert.Equal(expected[i], cupData.getPlaceString(places[i]));
        }
    }

    [Fact]
    public void ANewCareersCupsHoldTheirEvents()
    {
        EngineHost.Reset();
        // Each run gets a folder named with a new Guid, so this career does not start from a save
        // left by another run.
        string dataDir = Path.Combine(Path.GetTempPath(), "skijump-hilltests-" + Guid.NewGuid());
        Directory.CreateDirectory(dataDir);
        EngineHost.SetPersistentDataPath(dataDir);
        // These are filled inside the lambda. Instantiate below needs Build to have run it before
        // returning, because until then both are null.
        GameObject trackDataPrefab = null;
        GameObject cupDataPrefab = null;
        EngineHost.Build(() =>
        {
            trackDataPrefab = new GameObject("trackData");
            cupDataPrefab = new GameObject("cupData");
            Parts.FillHills(trackDataPrefab.AddComponent<TrackData>(), cupDataPrefab.AddComponent<CupData>());
            EngineHost.Prefab(trackDataPrefab);
            EngineHost.Prefab(cupDataPrefab);
        });
        // as Loader.Awake does
        new GameObject("saveData").AddComponent<SaveData>();
        UnityEngine.Object.Instantiate(trackDataPrefab);
        UnityEngine.Object.Instantiate(cupDataPrefab);

        SkiCareer.CreateNew();

        AssertEvents(SkiCup.SkiCupType.CONTINENTAL_CUP, 0, 1, 2, 3, 4);
        // A repeated index, such as the two 1s, is the same hill hosting two consecutive events of
        // the cup.
        AssertEvents(SkiCup.SkiCupType.WORLD_CUP, 0, 1, 1, 2, 2, 3, 3, 4, 4, 10, 10, 11, 11, 12, 12, 13, 13, 14, 15, 16, 18);
        AssertEvents(SkiCup.SkiCupType.TOURNAMENT_CUP, 5, 6, 7, 8);
        AssertEvents(SkiCup.SkiCupType.SKI_FLYING_CUP, 9, 9, 17, 18, 18);
        AssertEvents(SkiCup.SkiCupType.TEAM_TOUR_CUP, 14, 15, 16, 17, 17);
    }

    /// <summary>
    /// Checks event by event that cup aCup holds hills aHillIndices in that order. It then checks
    /// that the next event index throws, which pins the event count to exactly aHillIndices.Length.
    /// </summary>
    static void AssertEvents(SkiCup.SkiCupType aCup, params int[] aHillIndices)
    {
        SkiCup cup = SkiCareer.getSkiCup(aCup);
        for (int i = 0; i < aHillIndices.Length; i++)
        {
            Assert.Equal(aHillIndices[i], cup.getEvent(i).trackIndex);
        }
        Assert.ThrowsAny<ArgumentOutOfRangeException>(() => cup.getEvent(aHillIndices.Length));
    }

    [Fact]
    public void QuickJumpListsTheHillsWithOnlyTheFirstOpenAndPlaysIt()
    {
        string data = Path.Combine(Path.GetTempPath(), "skijump-hills-" + Path.GetRandomFileName());
        // This value is set through the type, so it is shared by every test in the process; -1
        // clears any selection an earlier test left.
        QuickJump.myLatestSelectedLevelIndex = -1;
        PlayerHost.Boot(data, SystemLanguage.English);

        // A new save's first quick jump asks for the game mode and saves at once that it has asked.
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        Assert.True(UIFEManager.Instance().isOverlayScreenActive(UIFEManager.Screen.OVERLAY_GAME_MODE));
        Assert.False(UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.QUICK_JUMP].activeSelf);
        // Booting again on the same folder shows the answer was saved: this time the tap opens the
        // hill list instead of the popup.
        PlayerHost.Boot(data, SystemLanguage.English);
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(0.5f);

        QuickJump quickJump = UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.QUICK_JUMP].GetComponent<QuickJump>();
        Track[] hills = TrackData.Instance().GetTracks();
        ComponentLevel[] items = quickJump.myLevelContainer.GetComponentsInChildren<ComponentLevel>();
        // There are nineteen entries, one per track in hill order, and only entry 0 is unlocked.
        // Range(0, 19).Select(i => i > 0) gives false, true, true and so on.
        Assert.Equal(19, items.Length);
        Assert.Equal(hills, items.Select(i => i.myTrackReference));
        Assert.Equal(Enumerable.Range(0, 19).Select(i => i > 0), items.Select(i => i.isLocked()));

        // A finger held still after a drag holds the list still (issue 20 item 10).
        PointerEventData held = new PointerEventData(null) { delta = new Vector2(0f, 20f) };
        // Begin and drag with no end leaves the finger down. The first item's y read at 0.2 s must
        // equal its y one second later, so the list may not drift while it is held.
        quickJump.myLevels.OnBeginDrag(held);
        quickJump.myLevels.OnDrag(held);
        PlayerHost.Wait(0.2f);
        float y = quickJump.myLevels.GetItemIndex(0).localPosition.y;
        PlayerHost.Wait(1f);
        Assert.Equal(y, quickJump.myLevels.GetItemIndex(0).localPosition.y);
        quickJump.myLevels.OnEndDrag(held);
        PlayerHost.Wait(1.5f);

        // A swipe to the second hill: it is locked, and play does nothing.
        Swipe(quickJump.myLevels, 20f);
        Assert.Equal(1, quickJump.myLevels.GetItemSelectedIndex());
        PlayerHost.Tap("QuickJump.onPlayPressed");
        PlayerHost.Wait(1f);
        // The scene is still build index 1, the front end, since a locked hill loads nothing.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

        Swipe(quickJump.myLevels, -20f);
        Assert.Equal(0, quickJump.myLevels.GetItemSelectedIndex());
        PlayerHost.Tap("QuickJump.onPlayPressed");
        PlayerHost.Wait(1f);
        Assert.Equal(0, TrackData.Instance().GetCurrentTrackIndex());
        Assert.Equal(hills[0].trackSceneID, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(GameHandler.GameMode.QUICK_JUMP, GameHandler.Instance().GetGameMode());

        // a save written when there was one hill: the others come back locked (issue 19 item 13)
        File.WriteAllText(Path.Combine(data, "savedTrackData.gd"), "{\"items\":[{\"myHillRecord\":131.0,\"myPersonalBest\":0.0,\"myIsLocked\":false}]}");
        // The file above has one item: the first hill, open, with a 131 m record. The reboot must
        // still list all nineteen hills with only the first one open.
        PlayerHost.Boot(data, SystemLanguage.English);
        PlayerHost.Tap("MainMenu.onQuickJumpPressed");
        PlayerHost.Wait(0.5f);
        quickJump = UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.QUICK_JUMP].GetComponent<QuickJump>();
        Assert.Equal(Enumerable.Range(0, 19).Select(i => i > 0), quickJump.myLevelContainer.GetComponentsInChildren<ComponentLevel>().Select(i => i.isLocked()));
        Directory.Delete(data, true);
    }

    /// <summary>What the event system sends a list the player drags by aDeltaY (up is positive), and the list's settling.</summary>
    static void Swipe(CustomScrollRect2 aList, float aDeltaY)
    {
        PointerEventData drag = new PointerEventData(null) { delta = new Vector2(0f, aDeltaY) };
        aList.OnBeginDrag(drag);
        aList.OnDrag(drag);
        aList.OnEndDrag(drag);
        PlayerHost.Wait(1.5f);
    }
}
