/*
 * Checks the settings screen and the front end around it. Every switch and the sensitivity survive
 * a reboot, and menu clicks and music follow the effects and music switches. A paused jump stops
 * game time until a resume tap outside the half-second guard, and the frame rate drives the
 * dynamic quality level. Each test boots through ShopTests.Boot into its own folder, which it
 * deletes at the end.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void EverySwitchIsSavedAndReadBackAfterANewStart()
    {
        string data = ShopTests.Boot("settings");
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Tap("Settings.onControlSystemChange"); // locked in casual mode
        // Switching to pro unlocks the control system, so the second control tap is the one that
        // takes effect.
        PlayerHost.Tap("Settings.onGamePlayModeChange");
        PlayerHost.Tap("Settings.onControlSystemChange");
        PlayerHost.Tap("Settings.onReplaysChange");
        PlayerHost.Tap("Settings.OnMusicChange");
        PlayerHost.Tap("Settings.OnSfxChange");
        PlayerHost.Tap("Settings.OnCommentChange");
        PlayerHost.Tap("Settings.OnWatchAdsChange"); // no-ads not bought: starts that purchase, which goes unpaid
        Assert.False(AudioManager.Instance().isMusicPlaying());
        UnityEngine.Object.FindObjectOfType<Settings>().mySensitivitySlider.value = 0.8f;
        PlayerHost.Tap("Settings.onBackPressed");

        // Rebooting on the same folder reads every value back from the save.
        PlayerHost.Boot(data, SystemLanguage.English);
        SaveData save = SaveData.Instance();
        Assert.Equal(Settings.SettingsGameMode.MODE_PRO, save.GetGamePlayMode());
        Assert.Equal(Settings.SettingsControlSystem.TILT, save.GetControlSystem());
        Assert.Equal(Settings.SettingsSwitchState.SWITCH_OFF, save.GetReplaySwitch());
        Assert.Equal(Settings.SettingsSwitchState.SWITCH_OFF, save.GetMusicSwitch());
        Assert.Equal(Settings.SettingsSwitchState.SWITCH_OFF, save.GetSfxSwitch());
        Assert.Equal(Settings.SettingsSwitchState.SWITCH_ON, save.GetCommentSwitch());
        Assert.Equal(Settings.SettingsSwitchState.SWITCH_ON, save.GetWatchAdsSwitch());
        Assert.False(save.hasBoughtNoAds());
        Assert.Equal(0.8f, save.GetControlSensitivity());
        // the front end's music stays silent
        Assert.False(AudioManager.Instance().isMusicPlaying());

        // no-ads bought: the watch-ads button turns the adverts off and shows it (issue 20 item 5)
        UnityPurchasing.CompletePurchaseForTest(Purchaser.kProductIDNonConsumableRemoveAds);
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Tap("Settings.OnWatchAdsChange");
        // Once no-ads is bought, the same tap sets the label to Off instead of starting a
        // purchase.
        Assert.Contains("myWatchAdsText: Off", PlayerHost.Show());
        Directory.Delete(data, true);
    }

    /// <summary>
    /// Counts only the menu-click effects playing at this moment, so a tap's click is seen only
    /// while its sound lasts.
    /// </summary>
    static int Clicks()
    {
        return AudioManager.Instance().FindNumPlayingEffects(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
    }

    [Fact]
    public void TheFrontEndPlaysItsMusicAndMenuClicksUnlessEffectsAreOff()
    {
        string data = ShopTests.Boot("audio");
        // Exactly one source is playing after boot, and it is the looping front-end music.
        AudioSource music = AudioManager.Instance().GetComponentsInChildren<AudioSource>().Single(s => s.isPlaying);
        Assert.Same(AudioManager.Instance().myMusicClips[(int)AudioManager.AudioMusicClips.MUSIC_FE], music.clip);
        Assert.True(music.loop);

        // a while in the menus: every click is heard
        for (int i = 0; i < 6; i++)
        {
            PlayerHost.Tap("MainMenu.onSettingsPressed");
            Assert.Equal(1, Clicks());
            PlayerHost.Wait(1.5f);
            PlayerHost.Tap("Settings.onBackPressed");
            Assert.Equal(1, Clicks());
            PlayerHost.Wait(1.5f);
        }

        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Tap("Settings.OnSfxChange");
        // The switch's own tap is already silent, and so are later taps, while the music goes on.
        Assert.Equal(0, Clicks());
        PlayerHost.Wait(1f);
        PlayerHost.Tap("Settings.onBackPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("MainMenu.onSettingsPressed");
        Assert.Equal(0, Clicks());
        Assert.True(music.isPlaying);
        Directory.Delete(data, true);
    }

    [Fact]
    public void PausingAJumpStopsGameTimeResumeGoesOnAndExitReturnsToTheFrontEnd()
    {
        string data = ShopTests.Boot("pause");
        ShopTests.PlayFirstHill();
        Jumps.ToStart();

        PlayerHost.Tap("Pause.onPauseButtonPressed");
        PlayerHost.Wait(0.1f);
        Assert.True(UIGameManager.Instance().isScreenEnabled(UIGameManager.Screen.PAUSE_SCREEN));
        // While paused, game deltaTime is 0 and isMutedForAdverts reports the audio muted.
        Assert.Equal(0f, GameManager.deltaTime());
        Assert.True(AudioManager.Instance().isMutedForAdverts());
        PlayerHost.Tap("PauseScreen.OnResumeGame"); // the pausing tap's double: ignored for half a second
        PlayerHost.Wait(1f);
        Assert.Equal(0f, GameManager.deltaTime());
        PlayerHost.Tap("PauseScreen.OnResumeGame");
        PlayerHost.Wait(1f);
        Assert.False(UIGameManager.Instance().isScreenEnabled(UIGameManager.Screen.PAUSE_SCREEN));
        // After resuming, deltaTime is 1/30 again, the step of the 30 fps target, and the music
        // plays.
        Assert.Equal(1f / 30f, GameManager.deltaTime());
        Assert.True(AudioManager.Instance().isMusicPlaying());
        Jumps.Launch();
        PlayerHost.Wait(0.1f);
        Assert.Equal(GameManager.GameState.STATE_SLIDING, Jumps.State());

        PlayerHost.Tap("Pause.onPauseButtonPressed");
        PlayerHost.Wait(1f);
        PlayerHost.Tap("PauseScreen.OnExit");
        PlayerHost.Wait(3f);
        // Exiting a paused jump returns to build index 1 with the hill list open.
        Assert.Contains("scene 1\n", PlayerHost.Show());
        Assert.True(UIFEManager.Instance().myScreens[(int)UIFEManager.Screen.QUICK_JUMP].activeInHierarchy);
        Directory.Delete(data, true);
    }

    [Fact]
    public void TheGameKeepsFullQualityAtItsFrameRateAndLowersItOnSlowFrames()
    {
        string data = ShopTests.Boot("quality");
        try
        {
            PlayerHost.Wait(3f); // at the 30 fps target
            Assert.Equal(Loader.Quality.FULL, Loader.getDynamicQuality());
            Assert.Equal(1280, Screen.width);
            Assert.Equal(0, PlayerPrefs.GetInt("RenderQuality", 0));

            // Thirty-one steps of 0.2 s are 6.2 s at 5 fps. That must lower the quality, shrink
            // the render width and store the new level under RenderQuality.
            for (int i = 0; i < 31; i++) EngineHost.Step(0.2f);
            Assert.NotEqual(Loader.Quality.FULL, Loader.getDynamicQuality());
            Assert.True(Screen.width < 1280);
            Assert.Equal((int)Loader.getDynamicQuality(), PlayerPrefs.GetInt("RenderQuality", 0));
        }
        finally
        {
            // Restores 1280 by 720 even when an assert fails, so the lowered width does not carry
            // into later tests.
            EngineHost.SetScreenSize(1280, 720);
        }
        Directory.Delete(data, true);
    }
}
