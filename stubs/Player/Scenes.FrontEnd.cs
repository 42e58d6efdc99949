// Stand-in for the front-end scene (build index 1): the root canvas "Canvas" with UIFEManager and its 23 screens in
// UIFEManager.Screen order, the menu camera and the front-end character.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void FrontEnd()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();

        // the character starts before UIFEManager, whose Start opens the cup screens that show or hide it
        Fill(new GameObject("FECharacter").AddComponent<FECharacter>());

        Transform canvas = UI(null, "Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        UIFEManager manager = canvas.gameObject.AddComponent<UIFEManager>();

        List<GameObject> s = manager.myScreens;
        s.Add(Screen<MainMenu>(canvas, "MAIN_MENU", m =>
        {
            Label(m.transform, "TEXT_MENU_QJ");
        }).gameObject);
        s[0].SetActive(true);
        s.Add(Screen<QuickJump>(canvas, "QUICK_JUMP", q =>
        {
            Label(q.transform, "TEXT_MENU_QJ");
            q.myLevelPrefab = LevelItemPrefab();
            q.myLevels = ScrollList(q.transform, "Levels");
            q.myLevelContainer = q.myLevels.myChildContainer;
            Label(q.transform, "TEXT_MENU_PLAY");
        }).gameObject);
        s.Add(Screen<Settings>(canvas, "SETTINGS", x =>
        {
            x.myEditProfileObject = Button(x.transform, "EditProfile");
            x.myNewGameObject = Button(x.transform, "NewGame");
        }).gameObject);
        s.Add(Screen<Store>(canvas, "OVERLAY_STORE").gameObject);
        s.Add(Screen<TopBarInformation>(canvas, "TOP_BAR_INFORMATION").gameObject);
        s.Add(Screen<ProfileScreen>(canvas, "PROFILE", p =>
        {
            p.gameObject.AddComponent<ProfileCharacterArea>().myCharacterArea = Screen(p.transform, "CharacterArea");
            p.myItemPrefab = Prefab<ProfileItem>("ProfileItem", i => i.gameObject.AddComponent<RectTransform>());
            p.myTrainingContainer = ScrollList(p.transform, "Training", out p.myTrainingItemList);
            p.myHelmetsContainer = ScrollList(p.transform, "Helmets", out p.myHelmetsItemList);
            p.mySuitsContainer = ScrollList(p.transform, "Suits", out p.mySuitsItemList);
            p.myBootsContainer = ScrollList(p.transform, "Boots", out p.myBootsItemList);
            p.myGlovesContainer = ScrollList(p.transform, "Gloves", out p.myGlovesItemList);
            p.mySKisContainer = ScrollList(p.transform, "Skis", out p.mySkisItemList);
            p.myFocusMarker = Fill(UI<ComponentProfileStatMarker>(p.transform, "FocusMarker"));
            p.myTakeOffMarker = Fill(UI<ComponentProfileStatMarker>(p.transform, "TakeOffMarker"));
            p.myInRunMarker = Fill(UI<ComponentProfileStatMarker>(p.transform, "InRunMarker"));
            p.myLandingMarker = Fill(UI<ComponentProfileStatMarker>(p.transform, "LandingMarker"));
            p.myFlightMarker = Fill(UI<ComponentProfileStatMarker>(p.transform, "FlightMarker"));
        }).gameObject);
        s.Add(Screen<EditProfileScreen>(canvas, "PROFILE_EDIT", e =>
        {
            e.myPlayerNameInputField = UI<InputField>(e.transform, "Name");
            e.myPlayerNameInputField.textComponent = UI<Text>(e.myPlayerNameInputField.transform, "Text");
            e.myFlagObjects = ScrollList(e.transform, "Flags");
            Parts.FillFlagList(e.myFlagObjects);
        }).gameObject);
        s.Add(Screen<CareerMenu>(canvas, "CAREER_MENU", c =>
        {
            c.myCups = ScrollList(c.transform, "Cups");
            // the cup tiles in SkiCupType order
            GameObject item = Parts.CareerMenuItemPrefab();
            GameObject[] cups = new GameObject[(int)SkiCup.SkiCupType.SKI_CUP_INVALID];
            for (int i = 0; i < cups.Length; i++)
            {
                cups[i] = Object.Instantiate(item, c.myCups.myChildContainer.transform);
                cups[i].name = ((SkiCup.SkiCupType)i).ToString();
            }
            c.myContinentalCupObject = cups[(int)SkiCup.SkiCupType.CONTINENTAL_CUP];
            c.myWorldCupObject = cups[(int)SkiCup.SkiCupType.WORLD_CUP];
            c.myFourHillsCupObject = cups[(int)SkiCup.SkiCupType.TOURNAMENT_CUP];
            c.mySkiFlyingCupObject = cups[(int)SkiCup.SkiCupType.SKI_FLYING_CUP];
            c.myTeamTourCupObject = cups[(int)SkiCup.SkiCupType.TEAM_TOUR_CUP];
            c.myPlayButton = Button(c.transform, "Play");
            c.myPlayButtonText = c.myPlayButton.GetComponentInChildren<Text>(true);
            c.myPlayButtonText.gameObject.AddComponent<LocalizedText>().myKey = "TEXT_MENU_PLAY";
        }).gameObject);
        s.Add(Screen<ResetProfileScreen>(canvas, "OVERLAY_RESET_PROFILE_POPUP").gameObject);
        s.Add(Screen<CupLevelSelect>(canvas, "CUP_LEVEL_SELECT", c =>
        {
            c.myLevelPrefab = LevelItemPrefab();
            c.myLevels = ScrollList(c.transform, "Levels");
            c.myLevelContainer = c.myLevels.myChildContainer;
            c.myPlayButton = Button(c.transform, "Play");
            c.myPlayButtonText = c.myPlayButton.GetComponentInChildren<Text>(true);
            c.myPlayButtonText.gameObject.AddComponent<LocalizedText>().myKey = "TEXT_MENU_PLAY";
            c.myTopStandings = Fill(UI<TopStandings>(c.transform, "TopStandings"));
            c.myPercentCompleteObject = UI(c.transform, "PercentComplete");
            UI<Text>(c.myPercentCompleteObject.transform, "Percent");
        }).gameObject);
        s.Add(Statistics(canvas));
        s.Add(Screen<CupFinished>(canvas, "OVERLAY_CUP_FINISHED").gameObject);
        s.Add(Screen<CupUnlocked>(canvas, "OVERLAY_CUP_UNLOCKED").gameObject);
        s.Add(Screen(canvas, "OVERLAY_PROFILE_INFO"));
        s.Add(Screen<CareerFinished>(canvas, "OVERLAY_CAREER_FINISHED").gameObject);
        s.Add(Screen<GameModeScreen>(canvas, "OVERLAY_GAME_MODE", g =>
        {
            Label(g.transform, "TEXT_PRO");
            Label(g.transform, "TEXT_CASUAL");
        }).gameObject);
        s.Add(Screen<StoreMessageScreen>(canvas, "OVERLAY_STORE_MESSAGE").gameObject);
        s.Add(Screen(canvas, "OVERLAY_REMOVE_ADS"));
        s.Add(Screen(canvas, "OVERLAY_WATCH_ADS"));
        s.Add(Screen<RateGamePopup>(canvas, "OVERLAY_RATE_GAME").gameObject);
        s.Add(Screen<ReturnCustomerPopup>(canvas, "OVERLAY_RETURN_CUSTOMER").gameObject);
        s.Add(Screen<PreNotificationPopup>(canvas, "OVERLAY_PRE_NOTIFICATIONS").gameObject);
        s.Add(Screen<CustomPopupScreen>(canvas, "OVERLAY_CUSTOM_POPUP").gameObject);
        Fill(manager);
    }

    /// <summary>A CustomScrollRect2 with the container its items go in.</summary>
    static CustomScrollRect2 ScrollList(Transform aParent, string aName)
    {
        CustomScrollRect2 list = UI<CustomScrollRect2>(aParent, aName);
        list.myChildContainer = UI(list.transform, "Content");
        return Fill(list);
    }

    /// <summary>A CustomScrollRect2 made by ScrollList; returns its container.</summary>
    static GameObject ScrollList(Transform aParent, string aName, out CustomScrollRect2 aList)
    {
        aList = ScrollList(aParent, aName);
        return aList.myChildContainer;
    }

    /// <summary>The hill list item, its lock badge labelled (the badge's art is not here, its word is).</summary>
    static GameObject LevelItemPrefab()
    {
        GameObject item = Parts.LevelItemPrefab();
        GameObject locked = EngineHost.Prefab(Label(null, "TEXT_MENU_LOCKED").gameObject);
        locked.transform.SetParent(item.GetComponent<ComponentLevel>().myLockObject.transform, false);
        return item;
    }

    /// <summary>The statistics screen with its tabs, in the front end and as the game scene's statistics prefab.</summary>
    static GameObject Statistics(Transform aParent)
    {
        return Screen<StatisticsScreen>(aParent, "OVERLAY_STATS", x =>
        {
            // the tab panels close as screens do; Start opens the standings
            x.myStatsTab = Screen<StatsTab>(x.transform, "Stats").gameObject;
            x.myTrophiesTab = Screen<Trophies>(x.transform, "Trophies").gameObject;
            x.myStandingTab = Screen<StandingsLeaderboard>(x.transform, "Standings", standings =>
            {
                standings.gameObject.AddComponent<ScrollRect>();
                standings.myStandingsComponentPrefab = Prefab<StandingsEntryComponent>("StandingsEntry", RowBackground).GetComponent<StandingsEntryComponent>();
                standings.myContinentalCupButton = Button(standings.transform, "Continental").GetComponent<Image>();
                standings.myWorldCupButton = Button(standings.transform, "World").GetComponent<Image>();
                standings.my4HillsButton = Button(standings.transform, "4Hills").GetComponent<Image>();
                standings.mySkiFlyingButton = Button(standings.transform, "SkiFlying").GetComponent<Image>();
                standings.myTeamTourButton = Button(standings.transform, "TeamTour").GetComponent<Image>();
            }).gameObject;
            x.myOnlineGoogleTab = Screen<OnlineGooglePlay>(x.transform, "OnlineGoogle").gameObject;
        }).gameObject;
    }
}
