// Stand-in for the boot scene (build index 0): the Loader with its manager prefabs, the loading screen and the
// AppsFlyer callback object.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static void Boot()
    {
        Loader loader = new GameObject("Loader").AddComponent<Loader>();
        loader.saveData = Prefab<SaveData>("SaveData");
        // the managers nothing else creates and every scene reads
        loader.globals = Prefab<Globals>("Globals", g =>
        {
            g.gameObject.AddComponent<GameHandler>();
            g.gameObject.AddComponent<Purchaser>();
            g.gameObject.AddComponent<LocalNotifications>();
            g.gameObject.AddComponent<AdManager>().m_enabled = true;
        });
        loader.nationData = Prefab<NationData>("NationData", n => n.myNationFlags = FlagSprites());
        loader.audioManager = Prefab<AudioManager>("AudioManager", a =>
        {
            a.audiosource_prefab = EngineHost.Prefab(new GameObject("AudioSource")).AddComponent<AudioSource>();
            a.mySfxClips.AddRange(Assets<AudioClip>((int)AudioManager.AudioSfxClips.SFX_MAX));
            a.myMusicClips.AddRange(Assets<AudioClip>((int)AudioManager.AudioMusicClips.MUSIC_MAX));
        });
        loader.localizedTextManager = Prefab<LocalizedTextManager>("LocalizedTextManager");
        loader.transitions = Prefab<TransitionManager>("Transitions");
        loader.trackData = Prefab<TrackData>("TrackData", t => t.myLineMarkerPrefab = EngineHost.Prefab(new GameObject("LineMarker")).AddComponent<LineMarker>());
        loader.cupData = Prefab<CupData>("CupData");
        Parts.FillHills(loader.trackData.GetComponent<TrackData>(), loader.cupData.GetComponent<CupData>());
        loader.aiPlayers = Prefab<AIPlayers>("AIPlayers");
        loader.skiJumperData = Parts.SkiJumperDataPrefab();
        loader.itemData = Prefab<ItemsData>("ItemsData", i =>
        {
            const int tiers = 16;
            i.myTrainingImages = Assets<Sprite>(8);
            i.myHelmetsImages = Assets<Sprite>(tiers);
            i.mySuitsImages = Assets<Sprite>(tiers);
            i.myBootsImages = Assets<Sprite>(tiers);
            i.myGlovesImages = Assets<Sprite>(tiers);
            i.mySkisImages = Assets<Sprite>(tiers);
            i.myHeadImages = Assets<Sprite>(tiers);
            i.mySkillsText = new[] { "TEXT_SKILL_LANDING", "TEXT_SKILL_TAKEOFF", "TEXT_SKILL_INRUN", "TEXT_SKILL_FOCUS", "TEXT_SKILL_FLIGHT", "TEXT_SKILL_FULL_FLOW", "TEXT_SKILL_ALL" };
        });

        Fill(new GameObject("LoadingScreen").AddComponent<LoadingScreen>());
        // Only the named object, with no component on it, so nothing here receives the callback
        // messages the AppsFlyer plugin sends to an object of this name.
        new GameObject("AppsFlyerTrackerCallbacks");
    }

    /// <summary>One flag per nation, named after it (the only named art: Show prints it).</summary>
    static Sprite[] FlagSprites()
    {
        Sprite[] flags = new Sprite[(int)NationData.Country.MAX];
        for (int i = 0; i < flags.Length; i++) flags[i] = new Sprite { name = ((NationData.Country)i).ToString() };
        return flags;
    }
}
