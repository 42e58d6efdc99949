// Plays the physics engine's part in one jump on the hill the game has loaded (there is no physics engine here):
// it moves the jumper's Rigidbody by its velocity and sends the collision messages Unity would with the hill's
// tagged colliders. The taps are the player's, through Hud.OnScreenTapped; everything else runs as the game runs it.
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

    /// <summary>Runs frames until aDone holds, aEachFrame before each frame; fails after aSeconds.</summary>
    public static void Until(Func<bool> aDone, float aSeconds = 30f, Action aEachFrame = null)
    {
        for (float t = 0f; !aDone(); t += Frame)
        {
            if (t > aSeconds) throw new TimeoutException("The game did not get there in " + aSeconds + " s (state " + (GameManager.Instance() ? State().ToString() : "none") + ").");
            aEachFrame?.Invoke();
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
    public static void Tap(float aTimer = Best, Action aEachFrame = null)
    {
        Until(() => Hud.Instance().isConcentrationHudActive() && !Jumper().hasConcentrationDelay()
            && (Jumper().getConcentrationTimer() >= aTimer || Jumper().IsConcentrationLocked()), 30f, aEachFrame);
        PlayerHost.Tap("Hud.OnScreenTapped");
    }

    /// <summary>At STATE_WAIT_START, the launch tap at the circle's best: the jumper slides.</summary>
    public static void Launch()
    {
        ToStart();
        Tap();
    }

    /// <summary>
    /// The inrun: the body touches the ramp and moves with its velocity along it, frame by frame, until the game takes
    /// it off at the ramp end. With aTakeOffTap the player taps the take-off circle at its best on the way.
    /// </summary>
    public static void ToRampEnd(bool aTakeOffTap = false)
    {
        Collider ramp = Hill("RampCollideMesh");
        Touch(ramp);
        // the game pushes the body along the ramp's surface
        Action slide = () => Body().position += Body().velocity * Frame;
        if (aTakeOffTap) Tap(Best, slide);
        Until(() => Jumper().isJumping(), 30f, slide);
    }

    /// <summary>The flight: the body moves with its velocity under gravity (until it lands).</summary>
    static void Fly()
    {
        Body().velocity += Physics.gravity * Frame;
        Body().position += Body().velocity * Frame;
    }

    /// <summary>
    /// The landing: the body on the landing hill where the game measures aDistance from the take-off, and its contact
    /// with the landing collider; then the frame that sees it.
    /// </summary>
    public static void Land(float aDistance)
    {
        Collider landing = Hill("LandingCollideMesh");
        TrackData track = TrackData.Instance();
        float z = track.GetRampEndPos().z + aDistance / track.GetCurentTrackKDistanceMultiplier() - 1.5f;
        Transform slope = landing.transform;
        Body().position = slope.position + slope.forward * ((z - slope.position.z) / slope.forward.z);
        Touch(landing);
        PlayerHost.Wait(Frame);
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
        ToRampEnd(true);
        Tap(aLandingTap, Fly);
        Land(aDistance);
        Until(() => State() != GameManager.GameState.STATE_SLIDING && State() != GameManager.GameState.STATE_LANDED
            && State() != GameManager.GameState.STATE_FALL && State() != GameManager.GameState.STATE_NOTHING);
    }

    /// <summary>The hill's collider tagged aTag.</summary>
    static Collider Hill(string aTag)
    {
        return GameObject.FindGameObjectWithTag(aTag).GetComponent<Collider>();
    }

    /// <summary>The contact with aCollider, its normal the collider's up, reported as the engine reports it.</summary>
    static void Touch(Collider aCollider)
    {
        Collision contact = new Collision { collider = aCollider, contacts = new[] { new ContactPoint { point = Body().position, normal = aCollider.transform.up, otherCollider = aCollider } } };
        Body().gameObject.SendMessage("OnCollisionEnter", contact);
    }
}
