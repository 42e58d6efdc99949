/*
 * Checks that screen transitions leave no overlay behind. One test drives a TransitionManager
 * directly, stepping the engine by hand; the other boots the player with a fresh data folder, taps
 * menu buttons and checks which screen is active afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TransitionTests
{
    // The menus' pattern (UIManager.FadeAndSwitchScreensAsync): fade in, wait the same time, fade out.
    static IEnumerator FadeInWaitFadeOut(float aSeconds)
    {
        yield return new WaitForSeconds(aSeconds);
        // Reached only after the wait, so the out starts about when the in ends.
        TransitionManager.Instance().TransitionOut(TransitionManager.Effect.FADE, aSeconds);
    }

    [Fact]
    public void AnOutInTheSameFrameAsTheInsEndStillUncoversTheScreen()
    {
        EngineHost.Reset();
        GameObject canvas = new GameObject("Canvas");
        TransitionManager manager = new GameObject("Transitions").AddComponent<TransitionManager>();
        manager.SetCanvas(canvas);

        // The waiting routine is started first, so in the frame where both end it runs before the overlay
        // has reported the in held.
        manager.StartCoroutine(FadeInWaitFadeOut(0.5f));
        manager.TransitionIn(TransitionManager.Effect.FADE, 0.5f);
        // Five steps of 0.25 s cover 1.25 s: the in and the wait both end at 0.5 s and the out at
        // 1.0 s, so it has finished.
        for (int i = 0; i < 5; i++)
        {
            EngineHost.Step(0.25f);
        }

        // An empty result means the out removed the overlay.
        Assert.Empty(canvas.GetComponentsInChildren<Transition>());
    }

    [Fact]
    public void AMenuButtonSwitchesScreensAndLeavesNoOverlay()
    {
        // A random folder name keeps each run's saved data apart.
        string data = Path.Combine(Path.GetTempPath(), "skijump-transition-" + Path.GetRandomFileName());
        PlayerHost.Boot(data, SystemLanguage.English);
        List<GameObject> screens = UIFEManager.Instance().myScreens;

        PlayerHost.Tap("MainMenu.onSettingsPressed");
        PlayerHost.Wait(0.5f);
        Assert.True(screens[(int)UIFEManager.Screen.SETTINGS].activeSelf);
        Assert.False(screens[(int)UIFEManager.Screen.MAIN_MENU].activeSelf);
        Assert.Empty(Object.FindObjectsOfType<Transition>());

        PlayerHost.Tap("Settings.onBackPressed");
        PlayerHost.Wait(0.5f);
        Assert.True(screens[(int)UIFEManager.Screen.MAIN_MENU].activeSelf);
        Assert.False(screens[(int)UIFEManager.Screen.SETTINGS].activeSelf);
        Assert.Empty(Object.FindObjectsOfType<Transition>());
        Directory.Delete(data, true);
    }
}
