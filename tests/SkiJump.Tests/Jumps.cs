// Plays the player's part in one jump on the hill the game has loaded: the taps, through Hud.OnScreenTapped, and, for a
// given distance, a steer of the body in the air onto the landing hill. The slide, the flight and the contacts are
// the engine's physics step; everything else runs as the game runs it.
using System;
using System.Reflection;
using UnityEngine;

static class Jumps
{
    const float Frame = 1f / 30f;

    /// <summary>The game's state (GameManager keeps it to itself).</summary>
    public static GameManager.GameState State()
    {
        return (GameManager.GameState)typeof(GameManager).GetField("myGameState", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(GameManager.Instance());
    }

    static SkiJumper Jumper() { return GameManager.Instance().GetCurrentJumper(); }

    static Rigidbody Body() { return Jumper().GetPhysicsObject().GetComponent<Rigidbody>(); }

    /// <summary>Runs frames until aDone holds; fails after aSeconds.</summary>
    public static void Until(Func<bool> aDone, float aSeconds = 30f)
    {
        for (float t = 0f; !aDone(); t += Frame)
        {
            if (t > aSeconds) throw new TimeoutException("The game did not get there in " + aSeconds + " s (state " + (GameManager.Instance() ? State().ToString() : "none") + ").");
            PlayerHost.Wait(Frame);
        }
    }

    /// <summary>From the hill's load (or the last jump's results and replay) to the wait for the launch tap.</summary>
    public static void ToStart()
    {
        Until(() => GameManager.Instance() && State() == GameManager.GameState.STATE_WAIT_START, 60f);
    }

    /// <summary>The circle's timer at the perfect point; past 0.6 a tap is too late (a landing tapped then falls).</summary>
    public const float Best = 0.5f, Late = 0.9f;

    /// <summary>
    /// The player's tap once the concentration circle's timer reaches aTimer (its delay run out), or at once on a
    /// circle the tutorial holds still.
    /// </summary>
    static void Tap(float aTimer = Best)
    {
        Until(() => Hud.Instance().isConcentrationHudActive() && !Jumper().hasConcentrationDelay()
            && (Jumper().getConcentrationTimer() >= aTimer || Jumper().IsConcentrationLocked()));
        PlayerHost.Tap("Hud.OnScreenTapped");
    }

    /// <summary>At STATE_WAIT_START, the launch tap at the circle's best: the jumper slides.</summary>
    public static void Launch()
    {
        ToStart();
        Tap();
    }

    /// <summary>
    /// The landing at aDistance: the body, in the air, steered onto the landing hill's face where the game measures
    /// aDistance from the take-off, moving into it; the engine's step makes the contact. Then the frames up to it.
    /// </summary>
    static void Land(float aDistance)
    {
        TrackData track = TrackData.Instance();
        float z = track.GetRampEndPos().z + aDistance / track.GetCurentTrackKDistanceMultiplier() - 1.5f;
        Physics.Raycast(new Vector3(0f, 1000f, z), -Vector3.up, out RaycastHit landing, 5000f);
        Body().position = landing.point;
        Body().velocity = -landing.collider.transform.up;
        Until(() => !Jumper().isJumping(), 1f);
    }

    /// <summary>
    /// One whole jump from the wait for the launch: the launch and take-off taps at their best, the landing tap at
    /// aLandingTap, the landing at aDistance; then on until the game has moved past the landing (the jump's results).
    /// </summary>
    public static void PlayJump(float aDistance, float aLandingTap = Best)
    {
        Launch();
        SlideAndLand(aDistance, aLandingTap);
    }

    /// <summary>PlayJump after the launch.</summary>
    public static void SlideAndLand(float aDistance, float aLandingTap = Best)
    {
        Tap(Best);
        Until(() => Jumper().isJumping());
        Tap(aLandingTap);
        Land(aDistance);
        Until(() => State() != GameManager.GameState.STATE_SLIDING && State() != GameManager.GameState.STATE_LANDED
            && State() != GameManager.GameState.STATE_FALL && State() != GameManager.GameState.STATE_NOTHING);
    }
}
