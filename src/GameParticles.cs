/*
 * Drives two particle effects spawned on the active ski jumper's skis, a movement stream and a
 * landing burst, and records each trigger in a history list. CreateParticles must run before any
 * trigger, pause or resume call, because those reach the spawned objects without checking them.
 * TriggerParticle is the single entry point: it dispatches on the trigger type to a private
 * handler and, unless told not to, appends the type and its float argument to the list that
 * callers read with getHistoryList and empty with clearFrameHistory.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameParticles : MonoBehaviour {

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance returns null before this component wakes
    /// or after it is destroyed.
    /// </summary>
    static private GameParticles s_instance = null;
    public enum ParticleState {
        OFF = 0,
        ON,
    };

    public enum ParticleTriggerType {
        MOVE_ON= 0,
        MOVE_OFF,
        LAND,
    };

    public GameObject myParticleLandPrefab;
    public GameObject myParticleMovePrefab;

    private GameObject myPaticleMoveObject;
    private GameObject myPaticleLandObject;

    /// <summary>
    /// Tracks whether the move effect was started, so a repeated MOVE_ON updates the speed instead
    /// of restarting the system.
    /// </summary>
    private ParticleState myMoveParticleState;

    public enum ParticleEffect {
        LAND = 0, 
        MOVE,
    }

    public struct ParticleHistory
    {
        public ParticleTriggerType myType;
        public float myFloatVariable;

    }

    /// <summary>
    /// Holds triggers in call order; getHistoryList returns this same instance, so
    /// clearFrameHistory also empties the list a caller already holds.
    /// </summary>
    private List<ParticleHistory> myFrameHistoryBuffer;

    public void clearFrameHistory() {
        myFrameHistoryBuffer.Clear();
    }
    public List<ParticleHistory> getHistoryList() {
        return myFrameHistoryBuffer;
    }

    void Awake() {
        s_instance = this;
        myFrameHistoryBuffer = new List<ParticleHistory>();

        myMoveParticleState = ParticleState.OFF;
    }

    public void onPauseGame() {
        // Only playing systems are paused, and onResumeGame plays only paused ones, so stopped
        // effects stay stopped across a pause.
        if (myPaticleMoveObject.GetComponentInChildren<ParticleSystem>().isPlaying) { 
            myPaticleMoveObject.GetComponentInChildren<ParticleSystem>().Pause();
        }
        if (myPaticleLandObject.GetComponentInChildren<ParticleSystem>().isPlaying) { 
            myPaticleLandObject.GetComponentInChildren<ParticleSystem>().Pause();
        }
    }
    public void onResumeGame() {
        if (myPaticleMoveObject.GetComponentInChildren<ParticleSystem>().isPaused) { 
            myPaticleMoveObject.GetComponentInChildren<ParticleSystem>().Play();
        }
        if (myPaticleLandObject.GetComponentInChildren<ParticleSystem>().isPaused) { 
            myPaticleLandObject.GetComponentInChildren<ParticleSystem>().Play();
        }
    }

    public void CreateParticles() { 
        // Both effects are parented to the skis transform, so they follow the jumper.
        myPaticleMoveObject = Instantiate<GameObject>( myParticleMovePrefab, SkiJumperData.Instance().GetActiveSkiJumper().GetSkisTransform() );
        myPaticleLandObject = Instantiate<GameObject>( myParticleLandPrefab, SkiJumperData.Instance().GetActiveSkiJumper().GetSkisTransform());
    }

    void OnDestroy() {
        s_instance = null;
    }

    public static GameParticles Instance() {
        return s_instance;
    }

    void MoveParticleOn( float aSpeed ) {
        // The first MOVE_ON only starts playback and ignores aSpeed; the speed is applied by later
        // MOVE_ON calls while the state is ON.
        if (myMoveParticleState==ParticleState.OFF) {
            myMoveParticleState = ParticleState.ON;
            myPaticleMoveObject.GetComponentInChildren<ParticleSystem>().Play();
        }else {
            EffectRush effect = myPaticleMoveObject.GetComponent<EffectRush>();
            effect.Speed = aSpeed;
        }
    }

    void MoveParticleOff() {
        myMoveParticleState = ParticleState.OFF;
        myPaticleMoveObject.GetComponentInChildren<ParticleSystem>().Stop();
    }

    void TriggerLandParticle(float aForce) {
        EffectLanding effect = myPaticleLandObject.GetComponent<EffectLanding>();
        effect.Force = aForce;
        myPaticleLandObject.GetComponentInChildren<ParticleSystem>().Play();
    }

    public void TriggerParticle( ParticleTriggerType aType, float aFloatValue=0.0f, bool aRecordForReplayFlag=true ) {

        switch (aType) {
            case ParticleTriggerType.LAND:
                TriggerLandParticle(aFloatValue);
                break;
            case ParticleTriggerType.MOVE_ON:
                MoveParticleOn(aFloatValue);
                break;
            case ParticleTriggerType.MOVE_OFF:
                MoveParticleOff();
                break;
        }

        // Passing false runs the effect without adding it to the history, for example when
        // re-issuing triggers already recorded.
        if (aRecordForReplayFlag) { 
            ParticleHistory lHistory;
            lHistory.myType = aType;
            lHistory.myFloatVariable = aFloatValue;
            myFrameHistoryBuffer.Add( lHistory );
        }

    }
}
