// Stand-in for the game scene (build index 2): the GameManager root with the cameras and effects under it (they
// outlive the single-mode hill load with it), and the GameCanvas root with UIGameManager's screens and the Hud.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    public static void Game()
    {
        GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
        Transform root = manager.transform;
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.SetParent(root, false);
        GameObject cameraDirector = new GameObject("GameCamera");
        cameraDirector.transform.SetParent(root, false);
        cameraDirector.AddComponent<GameCamera>().myRushParticlePrefab = EffectPrefab<EffectRush>("RushParticles");
        GameObject particles = new GameObject("GameParticles");
        particles.transform.SetParent(root, false);
        GameParticles effects = particles.AddComponent<GameParticles>();
        effects.myParticleLandPrefab = EffectPrefab<EffectLanding>("LandParticles");
        effects.myParticleMovePrefab = EffectPrefab<EffectRush>("MoveParticles");
        GameObject boards = new GameObject("InGameAdBoards");
        boards.transform.SetParent(root, false);
        Fill(boards.AddComponent<InGameAdBoards>());
        manager.mySkiCameraPrefab = EngineHost.Prefab(new GameObject("SkiCamera")).AddComponent<Camera>();
        manager.myPodiumPrefab = Prefab<PodiumObjects>("Podium", p =>
        {
            p.myPodium = new GameObject("Podium");
            p.myPodium.AddComponent<MeshRenderer>();
            p.myPodium.transform.SetParent(p.transform, false);
            p.myCamera = new GameObject("PodiumCamera").transform;
            p.myCamera.gameObject.AddComponent<Camera>();
            p.myCamera.SetParent(p.transform, false);
        });

        GameObject canvas = UI(null, "GameCanvas");
        manager.myMainCanvas = canvas.AddComponent<Canvas>();
        canvas.AddComponent<GameCanvas>().myUICameraPrefab = EngineHost.Prefab(new GameObject("UICamera")).AddComponent<Camera>();
        UIGameManager ui = canvas.AddComponent<UIGameManager>();
        GameObject stats = Statistics(null);
        EngineHost.Prefab(stats);
        ui.myStatisticsPrefab = stats;
        Transform c = canvas.transform;
        ui.myScreens.Add(Screen<QuickPlayResults>(c, "QUICK_JUMP_RESULTS", r =>
        {
            Fill(r.gameObject.AddComponent<ResultsAndRecords>());
            Fill(r.gameObject.AddComponent<QuickPlayLeaderboard>());
        }).gameObject);
        ui.myScreens.Add(Screen<PauseScreen>(c, "PAUSE_SCREEN").gameObject);
        ui.myScreens.Add(Screen<JumpIntro>(c, "JUMP_INTRO").gameObject);
        ui.myScreens.Add(Screen<JumpResults>(c, "JUMP_RESULTS").gameObject);
        ui.myScreens.Add(Screen<ReplayBar>(c, "REPLAY_BAR", r =>
        {
            r.mySpeedInterface = UI(r.transform, "SpeedInterface");
            r.mySpeedInterface.AddComponent<Animator>();
        }).gameObject);
        ui.myScreens.Add(Screen<TrainingResults>(c, "TUTORIAL_RESULTS").gameObject);
        ui.myScreens.Add(Screen<TrackPreview>(c, "TRACK_INTRO").gameObject);
        ui.myScreens.Add(Screen<PodiumScreen>(c, "PODIUM", p =>
        {
            // the standings on their panel; the stats box in its place, hidden until the first continue
            p.myTopStandings = Fill(UI<TopStandings>(p.transform, "TopStandings"));
            p.myStatsBox = UI(p.transform, "StatsBox");
            p.myPlaceStat = UI<Text>(p.myStatsBox.transform, "myPlaceStat");
            p.myPointsToFirstStat = UI<Text>(p.myStatsBox.transform, "myPointsToFirstStat");
            p.myRewardStat = UI<Text>(p.myStatsBox.transform, "myRewardStat");
            p.myStatsBox.SetActive(false);
        }).gameObject);
        ui.myScreens.Add(Screen<CupResults>(c, "CUP_RESULTS", r =>
        {
            Fill(r.gameObject.AddComponent<ResultsAndRecords>());
            Fill(r.gameObject.AddComponent<TopResults>());
        }).gameObject);
        ui.myScreens.Add(Screen<CupResultsLeaderboardPopup>(c, "CUP_RESULTS_LEADERBOARD", p =>
        {
            p.gameObject.AddComponent<ScrollRect>();
            ResultsLeaderboard list = p.gameObject.AddComponent<ResultsLeaderboard>();
            list.myResultsComponentPrefab = Prefab<ResultsEntryComponent>("ResultsEntry", RowBackground).GetComponent<ResultsEntryComponent>();
            Fill(list);
        }).gameObject);
        ui.myScreens.Add(null); // OVERLAY_STATS: filled from myStatisticsPrefab at the podium

        Hud hud = UI<Hud>(c, "Hud");
        TapRating rating = UI<TapRating>(hud.transform, "TapRating");
        UI<Text>(rating.transform, "Text");
        rating.gameObject.SetActive(false);
        hud.myConcentrateUI = Parts.ConcentrationPart(hud.transform, rating);
        hud.myWindHud = Fill(UI<Wind>(hud.transform, "Wind"));
        hud.myWindHud.gameObject.SetActive(false);
        hud.myControlsHud = Parts.ControlsPart(hud.transform);
        hud.myTutorialHud = UI<TutorialHud>(hud.transform, "TutorialHud");
        hud.myTutorialHud.myTitle = Fill(UI<TutorialTitle>(hud.myTutorialHud.transform, "Title")).gameObject;
        hud.myTutorialHud.myTitle.AddComponent<DeactivateOnTimer>();
        hud.myTutorialHud.myTutorialCentreMessage = Fill(UI<TutorialCentreMessage>(hud.myTutorialHud.transform, "CentreMessage"));
        hud.myTutorialHud.myProInstructionToBalance = Fill(UI<SlideBalanceText>(hud.myTutorialHud.transform, "ProInstructionToBalance")).gameObject;
        Fill(hud.myTutorialHud);
        // the tutorial's title and panels are shown state by state
        foreach (GameObject panel in new[] { hud.myTutorialHud.myTitle, hud.myTutorialHud.myTutorialTiltMarkers, hud.myTutorialHud.myBottomBackgroundPanel,
            hud.myTutorialHud.myCasualInstructionPanel, hud.myTutorialHud.myProInstructionTapCharged, hud.myTutorialHud.myProInstructionToBalance })
        {
            panel.SetActive(false);
        }
        hud.myPauseHud = UI<Pause>(hud.transform, "Pause");
        hud.myChallengeBanner = Fill(UI<Challenge>(hud.transform, "Challenge"));
        hud.myChallengeBanner.gameObject.SetActive(false);
        Fill(hud);
    }

    /// <summary>A particle effect prefab: the particle system with its effect script (GameCamera switches the system's object off and on).</summary>
    static GameObject EffectPrefab<T>(string aName) where T : Component
    {
        GameObject go = new GameObject(aName);
        go.AddComponent<ParticleSystem>();
        go.AddComponent<T>();
        return EngineHost.Prefab(go);
    }
}
