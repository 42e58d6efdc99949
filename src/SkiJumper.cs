/*
 * Drives one ski jumper through a run: waiting at the start gate, sliding down the in-run, flight,
 * then a landing or a fall, and finally a replay of the run. Update skips paused frames. Otherwise
 * it clears the particle frame history, runs the handler for the current state, advances the
 * concentration timer, samples speed from the rigidbody and, while recording, stores a replay
 * frame. SetState first does exit work for the old state, then entry work for the new one: sound,
 * animation triggers, camera, HUD and the in-run speed cap. The Rigidbody belongs to a separate
 * physics object created in Awake; the mesh follows it with a small vertical offset. Concentration
 * results for launch, jump and landing come from a cycling timer, and the landing result decides
 * between landing and falling.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkiJumper : MonoBehaviour 
{	
	/// <summary>
	/// The order of the values matters: isAfterWaiting compares states with &gt;, so every state
	/// declared after STATE_WAITING counts as after waiting.
	/// </summary>
	public enum SkiJumperState
	{
		STATE_NONE,
		STATE_AWAKE,			// awake in start gate room waiting
		STATE_SIT,				// sit in start gate
		STATE_PREVIEW,			// sit in start relaxed
		STATE_WAITING,			// sit with concentration, waiting for description before start round
		STATE_SLIDING,			// sliding along ramp
		STATE_JUMPING,			// jumping and landing
		STATE_LAND,				// telemark landing
		STATE_PRE_REPLAY,		// camera transition into replay
		STATE_REPLAY,			// playback of replay
		STATE_FALL,				// bad landing
		STATE_STOP,
		STATE_END
	}

	/// <summary>
	/// Each value is its own bit, so several events can be OR-ed into myReplayPlayBackEventFlags
	/// during playback and tested one at a time.
	/// </summary>
	public enum JumperEvent
	{
		NONE				= 0,
		SLIDING				= (1 << 1),
		LEFT_RAMP			= (1 << 2),
		LANDED				= (1 << 3),
		FELL				= (1 << 4),
	}

	/// <summary>
	/// Running sum and sample count of the combined camera roll, gathered while sliding and again
	/// while jumping; each phase averages them into myBalanceSliding or myBalanceJumping through
	/// CalcBalance.
	/// </summary>
	int  myBalanceTicks = 0;
	float myBalanceTotal = 0;
	float myBalanceSliding = 0;
	float myBalanceJumping = 0;

	JumperBones myJumperBones;

	/// <summary>
	/// Handles of looped sounds, with -1 meaning none is playing; SetState stops the loop and
	/// resets the handle when leaving sliding or jumping.
	/// </summary>
	int mySlidingLoopedSfxHandle = -1;
	int myWindLoopedSfxHandle = -1;

	float mySnowParticleLastSpawnTime = 0;
	int mySnowPatricleDirection = 0;

	/// <summary>
	/// Set by setSldingMaximumVelovityInKMS on entering sliding; the multiplier is (base + extra) /
	/// base and feeds the landing time estimate in UpdateStateJumping.
	/// </summary>
	float myBaseSlidingSpeed = 0;
	float myExtraSlidingSpeed = 0;
	float mySlidingSpeedMultiplier = 0;
	/// <summary>
	/// Cap on in-run speed in km/h; it holds 115 until the first slide replaces it with the
	/// computed cap.
	/// </summary>
	float myMaximumSlidingVelocityInKMS = 115.0f;
	float mySavedMaximumSlidingVelocityInKMS = 0.0f;

	/// <summary>
	/// Estimated seconds until the jumper reaches the K point; reset to 4 on take-off and
	/// recomputed every jumping frame.
	/// </summary>
	float myApproxLandingTime = 4.0f;
	/// <summary>
	/// Take-off position stored on entering jumping, and end position stored on landing or falling;
	/// getJumpDistance uses only the z of the end position.
	/// </summary>
	Vector3 myJumpStartPosition = Vector3.zero;
	Vector3 myJumpEndPosition   = Vector3.zero;

	/// <summary>
	/// Animation trigger and event waiting for the next recorded frame; SaveReplayFrame writes them
	/// into the event buffer and resets them to -1 and NONE.
	/// </summary>
	JumperEvent myReplayRecordEvent = JumperEvent.NONE;
	int myReplayRecordAnimTrigger = -1;

	// constants
	float  myFloorYOffset 		= -0.215f;
	/// <summary>
	/// Vertical offsets from the rigidbody to the mesh; the landed offset is used only in
	/// UpdateStateLand, which overrides the position UpdateState set earlier in the frame.
	/// </summary>
	float  myFloorYOffsetLanded = -0.200f;
    
    /// <summary>
    /// One sample per recorded frame, stamped with the replay record time and holding the mesh
    /// transform and the speed in m/s.
    /// </summary>
    public struct ReplayPositionData
    {
		public float		myTimeStamp;
		public Vector3		myPosition;
		public Quaternion	myRotation;
		public float		myVelocity;
    }
	List<ReplayPositionData> myReplayPositionBuffer;

	/// <summary>
	/// Added only on frames where an animation trigger or a jumper event was pending, so the buffer
	/// is sparse and ordered by time stamp.
	/// </summary>
	public struct ReplayEventData
    {
		public bool			myTriggered;
		public float		myTimeStamp;
		public int			myAnimTrigger;
		public JumperEvent	myJumperEvent;
    }
	List<ReplayEventData> myReplayEventBuffer;

	/// <summary>
	/// Copy of one entry of the GameParticles frame history, replayed with the same particle type
	/// and float value.
	/// </summary>
	public struct ReplayParticleData
    {
		public bool						myTriggered;
		public float 					myTimeStamp;
		public GameParticles.ParticleTriggerType 	myParticleType;
		public float					myParticleFloatVariable;
    }
	List<ReplayParticleData> myReplayParticleBuffer;

	/// <summary>
	/// The record time advances by the frame delta after each stored frame. During replay the play
	/// time follows the state time, and the three indexes are playback cursors into the buffers.
	/// </summary>
	bool  myRecordReplayFlag = false;
	float myReplayRecordTime = 0;
	float myReplayPlayTime	 = 0;
	int   myReplayPosIndex = 0;
	int   myReplayEventIndex = 0;
	int   myReplayParticleIndex = 0;
	/// <summary>
	/// Event bits OR-ed in as events are replayed; cleared by PlayBackReplay and on entering
	/// STATE_AWAKE.
	/// </summary>
	int   myReplayPlayBackEventFlags = 0;

	/// <summary>
	/// Per-phase concentration results, at most 1; a timer stopped exactly at 0.5 gives 1 before
	/// any skill bonus is added.
	/// </summary>
	float myConcentrationResultLaunch = 0;
	float myConcentrationResultJump = 0;
	float myConcentrationResultLand = 0;


	public enum ConcentrationState
	{
		TOO_EARLY,
		GOOD,
		EXCELLENT,
		TOO_LATE,
	}

	public enum ConcentrationDirection
	{
		NONE,
		GOING_IN,
		GOING_OUT,
	}

	/// <summary>
	/// Static, so the idle cycle carries over between instances and runs; it starts at 2, so the
	/// first preview plays the sitIdle3 trigger.
	/// </summary>
	private static int mySitIdleIndex = 2;

	/// <summary>
	/// Tutorial lock: when enabled, the concentration timer freezes at 0.5 the first time it
	/// crosses the midpoint, and myConcentrationLock records that freeze.
	/// </summary>
	bool  myLockConcentrationForTutorial = false;
	bool  myConcentrationLock = false;
	
	public GameObject myTestCamPosObject;
	public GameObject myTestCamLookObject;
	public GameObject mySkisObject;
	public GameObject myBodyObject;

	Vector3 myCamPos;
	Vector3 myCamLookPos;

	// caching anim state hashes
	int intoSlideAnimTriggerHash 	= Animator.StringToHash("intoslide");
	int slideAnimTriggerHash 		= Animator.StringToHash("slide");
	int jumpAnimTriggerHash 		= Animator.StringToHash("jump");

	/// <summary>
	/// Landing and fall triggers; SetState picks one from the landing concentration state, the
	/// distance against the hill record and the K distance, or at random for a fall.
	/// </summary>
	int LandTeleRecord 			= Animator.StringToHash("landTelRecord");
	int LandNormalRecord 	    = Animator.StringToHash("landNormalRecord");
	int LandTeleLeft 			= Animator.StringToHash("landTelLeft");
	int LandTeleGood 			= Animator.StringToHash("landTelGood");
	int LandNormal 				= Animator.StringToHash("landNormal");
	int LandBad 				= Animator.StringToHash("landBad");
	int LandFallLeft			= Animator.StringToHash("FallLeft");
	int LandFallBack			= Animator.StringToHash("fallback");
	int fallTragicAnimTriggerHash 	= Animator.StringToHash("falltragic");
	int sitBreathingAnimTriggerHash = Animator.StringToHash("SitBreathing");
	int sitIdle1AnimTriggerHash 	= Animator.StringToHash("Idle2");
	int sitIdle2AnimTriggerHash 	= Animator.StringToHash("Idle1");
	int sitIdle3AnimTriggerHash 	= Animator.StringToHash("Idle3");

	/// <summary>
	/// Full-path state hashes; AnimatorIsPlaying(int) compares them with the fullPathHash of layer
	/// 0.
	/// </summary>
	int slideAnimStateHash  		= Animator.StringToHash("Base Layer.jumperSliding");
	int jumpAnimStateHash   		= Animator.StringToHash("Base Layer.jumperJump");
	int landAnimStateHash   		= Animator.StringToHash("Base Layer.jumpLandTypical");
	int sitBreathingStateHash		= Animator.StringToHash("Base Layer.SitBreathing");
	int intoSlideStateHash			= Animator.StringToHash("Base Layer.SitIntoSliding");

	/// <summary>
	/// mySubStateCounter steps one-shot actions within a state; all three counters return to zero
	/// in SetState.
	/// </summary>
	SkiJumperState myState;
	int mySubStateCounter;
	float myStateTime;
	int myStateTicks;

    /// <summary>
    /// Prefab for the physics body; Awake instantiates it, and its Rigidbody is what the state
    /// handlers move and read.
    /// </summary>
    public GameObject myPhysicsPrefab;
    SkiJumperPhysics myPhysicsObject;

	/// <summary>
	/// Editor Euler angles that Awake turns into MyDefaultReorientation, the base rotation that
	/// each surface or look rotation is multiplied onto.
	/// </summary>
	public Vector3 MyDefaultReorientationAngles = Vector3.zero;
	Quaternion MyDefaultReorientation    = Quaternion.Euler(Vector3.zero);
    Rigidbody myRigidBody;

	Animator myAnimator;

	float mySlidingDist = 0;

	Vector3 myStartSlidingPosition;	
	float myCurrentSpeed = 0;
	float myLandingSpeed = 0;
	
	Vector3 myStartPosition;

	/// <summary>
	/// The delay counts down before the timer moves, the timer wraps within 0..1, the value is the
	/// shaped distance from the midpoint, and cycles counts upward crossings of 0.6.
	/// </summary>
	float myConcentrateDelayTimer = 1;
	float myConcentationValue = 0;
	float myConcentationTimer = 0;
	float myConcentrationTimerSpeed = 0;
	int myConcentrationCycles = 0;
	
	bool myIsConcentrating = false;
	/// <summary>
	/// Targets and smoothed values for the head camera; UpdateState moves each smoothed value
	/// toward its target every frame.
	/// </summary>
	float myHeadHeight;
	float myHeadDistance;
	float mySmoothHeadHeight;
	float mySmoothHeadDistance;
	
	Vector3 mySmoothFrontVector = new Vector3(0,0,0.35f);
	Vector3 mySmoothUpVector = Vector3.up;
    Vector3 myPosDiffVector = Vector3.zero;
    
	Quaternion myLookRotation = Quaternion.identity;

	/// <summary>
	/// 0 while waiting and early sliding, 1 in the last 1.5 s before take-off, 2 once landing is
	/// under 2 s away; the same numbers index setConcentrationResult and pick the timer speed.
	/// </summary>
	bool  myfppViewActive = false;
	int   myConcentratePhase = 0;

	/// <summary>
	/// Parallel lists: the entry at index i in the second list is the original render queue of
	/// material i.
	/// </summary>
	List<Material> myMaterials = new List<Material>();
	List<int> myMaterialDefaultRenderQueueValues = new List<int>();
	SkinnedMeshRenderer[] mySkinnedMeshRenderers;

	/// <summary>
	/// Set on entering a fall and cleared on entering waiting, so HasFallen stays true through the
	/// replay that follows.
	/// </summary>
	bool myHaveFallenFlag = false;
	bool myPausedSimulationRestore = false;

	/// <summary>
	/// Collects every material of the skinned meshes once; Renderer.materials returns per-renderer
	/// instances, so EnableDrawOnTop changes only this jumper.
	/// </summary>
	void Start()
	{
		mySkinnedMeshRenderers = gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		// keep a list of the materials on this skiJumper object;
		for (int i=0; i<mySkinnedMeshRenderers.Length; i++)
		{	
			for (int j=0; j<mySkinnedMeshRenderers[i].materials.Length; j++)
			{	
				myMaterials.Add(mySkinnedMeshRenderers[i].materials[j]);
				myMaterialDefaultRenderQueueValues.Add(mySkinnedMeshRenderers[i].materials[j].renderQueue);
			}
		}

		transform.rotation = MyDefaultReorientation;

		myReplayPositionBuffer = new List<ReplayPositionData>();
		myReplayEventBuffer = new List<ReplayEventData>();
		myReplayParticleBuffer = new List<ReplayParticleData>();

		// Recording stays off until StartReplayRecord runs on entering sliding.
		StopReplayRecord();
		GameParticles.Instance().CreateParticles();
	}

	/// <summary>
	/// On means render queue 4000 and depth test Always, so the body draws over other geometry.
	/// </summary>
	void EnableDrawOnTop(bool aState)
	{
		for (int i=0; i<myMaterials.Count; i++) 
		{	
			// off restores the shader's own queue and the default depth test
			myMaterials[i].renderQueue = aState ? 4000 : -1;
			myMaterials[i].SetInt("_ZTest",(int)(aState ? UnityEngine.Rendering.CompareFunction.Always : UnityEngine.Rendering.CompareFunction.LessEqual));
		}
	}
	
	/// <summary>
	/// Called when sliding starts: empties all three buffers and restarts the record clock, so each
	/// replay covers one run only.
	/// </summary>
	void StartReplayRecord()
	{
		myReplayPositionBuffer.Clear();
		myReplayEventBuffer.Clear();
		myReplayParticleBuffer.Clear();

		myReplayRecordAnimTrigger = -1;
		myReplayRecordEvent = JumperEvent.NONE;
		myRecordReplayFlag = true;
		myReplayRecordTime = 0;
	}

	void StopReplayRecord()
	{
		myRecordReplayFlag = false;
	}

	/// <summary>
	/// Rewinds the playback cursors and clears the event flags; the recorded buffers are kept for
	/// playback.
	/// </summary>
	void PlayBackReplay()
	{
		myReplayPosIndex = 0;
		myReplayEventIndex = 0;
		myReplayParticleIndex = 0;
		myReplayPlayTime = 0;
		myReplayPlayBackEventFlags = 0;
	}

	/// <summary>
	/// True once the replay has passed the recorded take-off event.
	/// </summary>
	public bool replayHasLeftRamp()
	{
		int result = (myReplayPlayBackEventFlags & (int)JumperEvent.LEFT_RAMP);
		if (result == 0)
			return false;

		return true;
	}

	public bool replayHasLanded()
	{
		int result = (myReplayPlayBackEventFlags & (int)JumperEvent.LANDED);
		if (result == 0)
			return false;
		
		return true;
	}

	public bool replayHasFallen()
	{
		int result = (myReplayPlayBackEventFlags & (int)JumperEvent.FELL);
		if (result == 0)
			return false;
			
		return true;
	}

	/// <summary>
	/// True only on the frame the primary mouse button is released.
	/// </summary>
	public bool detectSkipReplay()
	{
		if (Input.GetMouseButtonUp(0))
		{	
			return true;
		}
		return false;
	}

	/// <summary>
	/// Done once the playback time passes the total recorded time.
	/// </summary>
	public bool isReplayFinished()
	{
		if (myReplayPlayTime > myReplayRecordTime)
			return true;

		return false;
	}

	/// <summary>
	/// Keeps what getSimulation returned, so onResumeGame resumes the physics only when that value
	/// was false.
	/// </summary>
	public void onPauseGame()
	{
		myPausedSimulationRestore = myPhysicsObject.getSimulation();
		myPhysicsObject.onPauseSimulation();
		myAnimator.enabled = false;
	}

	public void onResumeGame()
	{
		if (!myPausedSimulationRestore)
			myPhysicsObject.onResumeSimulation();
		myAnimator.enabled = true;
	}

	public void onRetryGame()
	{
		myAnimator.enabled = true;
	}

	public void saveVelocity()
	{
		myPhysicsObject.saveVelocity();
	}

	public void restoreVelocity()
	{
		myPhysicsObject.restoreVelocity();
	}

	public float getSavedVelocity()
	{
		return mySavedMaximumSlidingVelocityInKMS;
	}

	//-----------------------------------------
	public void saveMaximumSlidingVeloity()
	{
		mySavedMaximumSlidingVelocityInKMS = myMaximumSlidingVelocityInKMS;
	}

	public void restoreMaximumSlidingVeloity()
	{
		myMaximumSlidingVelocityInKMS = mySavedMaximumSlidingVelocityInKMS;
	}
	//-----------------------------------------

	public void setSldingMaximumVelovityInKMS(float aBaseSpeed, float anExtraSpeed)
	{
		// Example: base 100 and extra 10 give a multiplier of 1.1 and a cap of 110 km/h.
		myBaseSlidingSpeed = aBaseSpeed;
		myExtraSlidingSpeed = anExtraSpeed;
		mySlidingSpeedMultiplier = (aBaseSpeed + anExtraSpeed) / aBaseSpeed;
		myMaximumSlidingVelocityInKMS = (aBaseSpeed + anExtraSpeed);
	}
	

	public bool isFppView() 
	{
		return myfppViewActive;
	}


	public bool isSliding() 
	{
		return myState == SkiJumperState.STATE_SLIDING;
	}

	public bool isJumping() 
	{
		return myState == SkiJumperState.STATE_JUMPING;
	}

	/// <summary>
	/// True for sliding and every later state, including replay, stop and end.
	/// </summary>
	public bool isAfterWaiting() 
	{
		return (myState > SkiJumperState.STATE_WAITING);
	}

	public float GetStateTime()
	{
		return myStateTime;
	}

	public bool HasLanded()
	{
		return myState == SkiJumperState.STATE_LAND;
	}

	public bool HasFallen()
	{
		return myHaveFallenFlag;
	}

	public Vector3 GetStartingPos()
	{
		return myStartPosition;
	}

	/// <summary>
	/// Moves the rigidbody and its transform together so the body is placed at once;
	/// UpdateStateSliding measures total ramp length from the stored position.
	/// </summary>
	public void SetStartingPos(Vector3 aStartPos)
	{
		myStartPosition = aStartPos;
		myRigidBody.position = aStartPos;
		myRigidBody.gameObject.transform.position = aStartPos;
	}

	public Vector3 getCameraPos()
	{
		return myCamPos;
	}

	public Vector3 getLookAtPos()
	{
		return myCamLookPos;
	}

	public void DeActivate()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Runs exit actions for the outgoing state, resets the per-state counters, then runs entry
	/// actions for the new one. It also resets the snow spawn timer. Handlers call it mid-frame, so
	/// the new state's handler first runs on the next Update.
	/// </summary>
	public void SetState(SkiJumperState aState)
	{
		// reset particle stuff
		mySnowParticleLastSpawnTime = 0;

		// Exit actions: stop the sliding or wind loop and mark the handle as free, and on leaving
		// sliding also stop snow and blank the debug string.
		switch (myState)
		{
		    case SkiJumperState.STATE_SLIDING:
                AudioManager.Instance().StopEffectSource(mySlidingLoopedSfxHandle);
                mySlidingLoopedSfxHandle = -1;
		        GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.MOVE_OFF, 0, true);
		        Hud.Instance().SetDebugString(" ");
                break;

			case SkiJumperState.STATE_JUMPING:
		        AudioManager.Instance().StopEffectSource(myWindLoopedSfxHandle);
		        myWindLoopedSfxHandle = -1;
		        break;
		}

		// The per-state counters are cleared before any entry action that reads them.
		mySubStateCounter = 0;
		myState = aState;
		mySubStateCounter = 0;
		myStateTicks = 0;
		myStateTime = 0;
		
		switch(aState)
		{
		    case SkiJumperState.STATE_AWAKE:
                // Reactivates the object, since DeActivate may have hidden it.
                gameObject.SetActive(true);

                // reset jump event buffer
                myReplayPlayBackEventFlags = 0;

                myConcentrationResultLaunch = 0;
                myConcentrationResultJump = 0;
                myConcentrationResultLand = 0;

				// Start of hills the collides with the mesh when not in the ramp
                myPhysicsObject.OnStopSimulation();
                break;
			
			case SkiJumperState.STATE_SIT:
				// this is here in case we do not get the callback OnTriggerEvent when entering, OR
				// the simulation has been stopped by outside forces, and we need to resume logicly 
				myPhysicsObject.onResumeSimulation();

				// Concentration results are cleared here, so launch, jump and land values from the
				// previous run cannot affect the next one.
				AnimationTrigger(sitBreathingAnimTriggerHash);
				resetConcentrationResults();

				myConcentratePhase = 0;

                GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.MOVE_OFF, 0, true);
                break;

			case SkiJumperState.STATE_PREVIEW:
		    	// Plays one of three idle triggers in turn and then advances the shared static
		    	// index, wrapping from 2 to 0.
		    	switch(mySitIdleIndex)
		    	{
		    		case 0:
		    		default:
						AnimationTrigger(sitIdle1AnimTriggerHash);
		    		break;

		    		case 1:
						AnimationTrigger(sitIdle2AnimTriggerHash);
		    		break;

		    		case 2:
						AnimationTrigger(sitIdle3AnimTriggerHash);
		    		break;
		    	}
		    	mySitIdleIndex++;
		    	if (mySitIdleIndex > 2)
		    		mySitIdleIndex = 0;
	    	break;

			case SkiJumperState.STATE_WAITING:	
				myHaveFallenFlag = false;

				AnimationTrigger(sitBreathingAnimTriggerHash);
				AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_BREETH, 1);
				
				// The HUD shows phase 0, and the timer stays still for one second before it starts
				// to cycle.
				initConcentrationTimer(1.0f);

				myConcentratePhase = 0;
				Hud.Instance().EnableConcentrate(true, myConcentratePhase);
			break;

			case SkiJumperState.STATE_SLIDING:
				// Reset sliding revolutions
				myBalanceTicks = 0;
				myBalanceTotal = 0;

				// The returned handle lets the exit branch stop exactly this loop.
				mySlidingLoopedSfxHandle = AudioManager.Instance().PlayEffectLooped(AudioManager.AudioSfxClips.SFX_SKIING_LOOP);

				// start replay record
				StartReplayRecord();
								
                myfppViewActive = true;
				myStartSlidingPosition	= transform.position;
				mySlidingDist = 0;

				AnimationTrigger(slideAnimTriggerHash);
            	AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_START, 1);

				myPhysicsObject.onResumeSimulation();

				// Apply this at the start of sliding
				float helperBaseSpeed = 100.0f * TrackData.Instance().GetTrackSpeedMultiplier();
				float helperExtraSpeed = 0.0f;
				// Reads the results through the active jumper held by SkiJumperData rather than
				// through this instance's fields.
				helperExtraSpeed += helperBaseSpeed * 0.05f * SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultLaunch();
				helperExtraSpeed += helperBaseSpeed * 0.05f * SkiJumperData.Instance().GetActiveSkiJumper().getConcentrationResultJump();

				float focusMultiplier = getMultiplerForSkill(ItemsData.Skill.FOCUS);
				float inrunMultiplier = getMultiplerForSkill(ItemsData.Skill.INRUN);
				float flightMultiplier = getMultiplerForSkill(ItemsData.Skill.FLIGHT);
				float takeOffMultiplier = getMultiplerForSkill(ItemsData.Skill.TAKEOFF);

				helperExtraSpeed += helperBaseSpeed * 0.025f * focusMultiplier;		// 2.5% max bonus for Focus
				helperExtraSpeed += helperBaseSpeed * 0.025f * inrunMultiplier;		// 2.5% max bonus for Inrun
				helperExtraSpeed += helperBaseSpeed * 0.027f * flightMultiplier;	// 2.7% max bonus for Flight
				helperExtraSpeed += helperBaseSpeed * 0.027f * takeOffMultiplier;	// 2.7% max bonus for Take off

				// level bonus
				float level = (SkiCareer.getLevel() - 1);

				// Level is shifted to start at 0 and clamped to 0..60, then eased so the bonus
				// rises quickly at first. Example: level 31 gives 30, factor 0.5, reversed 0.5,
				// cubed 0.125, reversed 0.875, so 6% times 0.875 of base is added.
				level = Mathf.Clamp(level, 0.0f, 60.0f);
				
				// normalize level 0 to 60 into 0.0f to 1.0f
				float levelFactor = (1.0f / 60.0f) * level;
				
				// reverse
				levelFactor = 1.0f - levelFactor;
				
				// make slower to speed up at end
				levelFactor *= levelFactor * levelFactor;
				
				// reverse
				levelFactor = 1.0f - levelFactor;
				
				// multiply out advanced speed factor
				helperExtraSpeed += helperBaseSpeed * 0.06f * levelFactor;						// 6.0% max bonus for High player level
				
				// Stores the cap and the multiplier that UpdateStateJumping uses in its landing
				// time estimate.
				setSldingMaximumVelovityInKMS(helperBaseSpeed, helperExtraSpeed);
				break;
			
			case SkiJumperState.STATE_JUMPING:
				// Reset Jumping revolutions
				myBalanceTotal = 0;
				myBalanceTicks = 0;
				// Restores the default estimate before the first jumping frame recomputes it.
				myApproxLandingTime = 4.0f;

				myJumpStartPosition = myRigidBody.position;
	
				// The take-off event and the jump trigger set below are saved together on the next
				// recorded frame.
				ReplaySetEvent(JumperEvent.LEFT_RAMP);
            	AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_TAKE_OFF, 1);

				AnimationTrigger(jumpAnimTriggerHash);
				GameCamera.Instance().setState(GameCamera.CameraState.STATE_AIR_LAUNCH);

				
				// In pro mode with touch control, the interactive direction slider is shown for
				// the flight.
				if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO &&
				    SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
				{	
				    Hud.Instance().ShowDirectionSliderInteractive();
				}
				
				if (TrackData.Instance().isTutorial() && SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO &&
				    GameManager.Instance().getJumpNumer() == 2)
				{
					Hud.Instance().TutorialInstruct2ndJumpBalance();
				}
				
				// Wind strength under 0.33 plays the normal wind loop; anything stronger plays the
				// strong one.
				if (Wind.Instance().GetWindStrength() < 0.33f)
				{	
				    myWindLoopedSfxHandle = AudioManager.Instance().PlayEffectLooped(AudioManager.AudioSfxClips.SFX_WIND);
				}
				else
				{	
				    myWindLoopedSfxHandle = AudioManager.Instance().PlayEffectLooped(AudioManager.AudioSfxClips.SFX_WIND_STRONG);
				}
			break;

		    case SkiJumperState.STATE_FALL:
			    // Marks the run as a fall until the next STATE_WAITING.
			    myHaveFallenFlag = true;

				myJumpEndPosition = myRigidBody.position;

		    	AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_FALL, 1);

		    	// The speed at impact becomes the upper bound for the slowdown clamp in
		    	// UpdateStateFall.
		    	myLandingSpeed = myCurrentSpeed;

		    	// Three roughly equal bands: up to 0.33 gives the tragic fall, up to 0.66 the left
		    	// fall, the rest the back fall.
		    	float randomValue = Random.Range(0.0f, 1.0f);

		    	if (randomValue <= 0.33f)
		    	{
					AnimationTrigger(fallTragicAnimTriggerHash);
		    	}
		    	else if (randomValue <= 0.66f)
		    	{
					AnimationTrigger(LandFallLeft);
		    	}
		    	else
		    	{
					AnimationTrigger(LandFallBack);
		    	}
                
				GameCamera.Instance().setState(GameCamera.CameraState.STATE_FALL);
			    GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.LAND, 1.0f, true);
		    break;

			case SkiJumperState.STATE_LAND:

				// The landing spot is fixed now; getJumpDistance and the records below read it.
				myJumpEndPosition = myRigidBody.position;

				AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_LAND, 1);

			    myLandingSpeed = myCurrentSpeed;

				// The stored result rises toward 1 near a perfect stop, so 1 minus it is the miss
				// distance that getConcentrationState grades. Example: a result of 0.92 gives
				// 0.08, which is EXCELLENT.
				ConcentrationState currentState = getConcentrationState(1.0f - myConcentrationResultLand);
				float record = TrackSaveData.GetHillRecord(TrackData.Instance().GetCurrentTrackIndex());
				float kd = TrackData.Instance().GetCurrentTrackKDist();
				float currentLength = getJumpDistance();
				float sfxVolumeAmbience = 0.75f;

				// Outside the tutorial, a jump counts as decent only when landing, launch and jump
				// are all graded GOOD or EXCELLENT.
				if (!TrackData.Instance().isTutorial())
				{
					float concentrationConstraintLaunch = myConcentrationResultLaunch;
					float concentrationConstraintJump   = myConcentrationResultJump;
					float concentrationConstraintLand  = myConcentrationResultLand;
					
					if (getConcentrationState(1.0f - concentrationConstraintLand) == ConcentrationState.EXCELLENT ||
					    getConcentrationState(1.0f - concentrationConstraintLand) == ConcentrationState.GOOD)
					{
						if (getConcentrationState(1.0f - concentrationConstraintLaunch) == ConcentrationState.EXCELLENT ||
						    getConcentrationState(1.0f - concentrationConstraintLaunch) == ConcentrationState.GOOD)
						{
							if (getConcentrationState(1.0f - concentrationConstraintJump) == ConcentrationState.EXCELLENT ||
							    getConcentrationState(1.0f - concentrationConstraintJump) == ConcentrationState.GOOD)
							{
								TrackData.myNumerOfDecentJumps++;
							}
						}
					}
				}

				// A good or excellent landing plays a telemark trigger and adds 0.2 flow.
				// TOO_EARLY plays a normal or bad landing and adds 0.1. TOO_LATE has no case, so
				// it plays no landing trigger here. Beating the hill record picks the record
				// trigger, and reaching the K distance picks the good trigger.
				switch(currentState)
				{
                    case ConcentrationState.GOOD:
                    case ConcentrationState.EXCELLENT:
						if (currentLength > record)
						{
	                       AnimationTrigger(LandTeleRecord);
						   SaveData.Instance().addFlow(0.2f);
						   SaveData.Instance().StatsIncreaseTelemarkLandings();
						}
						else
                        {
						   SaveData.Instance().addFlow(0.2f);
	                       if (currentLength >= kd)
	                       {
							AnimationTrigger(LandTeleGood);
	                       }
	                       else
	                       {
							AnimationTrigger(LandTeleLeft);
	                       }
						   SaveData.Instance().StatsIncreaseTelemarkLandings();
                        }
                        break;

                    case ConcentrationState.TOO_EARLY:
						SaveData.Instance().addFlow(0.1f);
						if (currentLength > record) 
						{
                          AnimationTrigger(LandNormalRecord);
	                      sfxVolumeAmbience = 0.90f;
						}
						else if (currentLength >= kd)
                        {
                          AnimationTrigger(LandNormal);
	                      sfxVolumeAmbience = 0.9f;
                        }
                        else
                        {
                          sfxVolumeAmbience = 1.00f;
                          AnimationTrigger(LandBad);
                        }
                        break;
				}
	
	            // The float passed with the LAND trigger is 0.75 by default and 0.9 or 1.0 for
	            // normal and bad landings.
	            GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.LAND, sfxVolumeAmbience, true);
				
				// Records are updated only outside the tutorial, using the distance of the active
				// jumper.
				if (!TrackData.Instance().isTutorial())
				{
                   float jumpLength = SkiJumperData.Instance().GetActiveSkiJumper().getJumpDistance();
		           TrackData.Instance().updateHillRecord(jumpLength);
		           TrackData.Instance().updatePersonalBest(jumpLength);
		        }
				break;

				// Stops recording, rewinds playback and hands the camera to its replay state;
				// UpdateStatePreReplay then blends from the first samples.
				case SkiJumperState.STATE_PRE_REPLAY:
                  GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.MOVE_OFF, 0, true);
				  myRecordReplayFlag = false;
				  PlayBackReplay();
				  AnimationTrigger(intoSlideAnimTriggerHash);
                  GameCamera.Instance().setState(GameCamera.CameraState.STATE_REPLAY);
				  break;

				case SkiJumperState.STATE_REPLAY:
				  break;
		}
	}

	/// <summary>
	/// Each trigger is also kept as pending, so a frame recorded after it stores it in the event
	/// buffer.
	/// </summary>
	void AnimationTrigger(int aAnimHash)
	{
		myReplayRecordAnimTrigger = aAnimHash;
		
		myAnimator.SetTrigger(aAnimHash);
	}

	void ReplaySetEvent(JumperEvent anEvent)
	{
		myReplayRecordEvent = anEvent;
	}

	/// <summary>
	/// Wind applies only while sliding or jumping.
	/// </summary>
	public bool isExposedToWind()
	{
		if (myState == SkiJumperState.STATE_SLIDING || myState == SkiJumperState.STATE_JUMPING)
		    return true;
		
		return false;
	}

	/// <summary>
	/// Snaps the mesh to the physics body, sets the head camera points, runs the current state's
	/// handler, and then advances state time. Some handlers overwrite the camera points set here.
	/// </summary>
	void UpdateState()
	{
		myIsConcentrating = false;
		
		// move mesh as physics transform moves
		transform.position = myPhysicsObject.GetComponent<Rigidbody>().position + new Vector3(0,myFloorYOffset,0);

		// a debug camera that lets us see where the vector for the in game default camera is.
		Vector3 jumperPosition = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
		
		// The camera sits 0.35 below the head bone, and the look point is 0.3 ahead and 0.25 lower
		// than the camera.
		jumperPosition.y -= 0.35f;
		
		if (myTestCamPosObject)
			myTestCamPosObject.transform.position = jumperPosition;
		
		myCamPos = jumperPosition;
		
		jumperPosition.z += 0.3f;
		jumperPosition.y -= 0.25f;
		
		if (myTestCamLookObject)
			myTestCamLookObject.transform.position = jumperPosition;

		myCamLookPos = jumperPosition;
		
		switch (myState)
		{
			case SkiJumperState.STATE_AWAKE:
				UpdateStateAwake();
				break;
				
			case SkiJumperState.STATE_SIT:
				UpdateStateSit();
				break;
				
			case SkiJumperState.STATE_WAITING:
				UpdateStateWaiting();
				break;
				
			case SkiJumperState.STATE_SLIDING:
				UpdateStateSliding();
				break;
				
			case SkiJumperState.STATE_JUMPING:
				UpdateStateJumping();
				break;

			case SkiJumperState.STATE_FALL:
				UpdateStateFall();
				break;
				
			case SkiJumperState.STATE_LAND:
				UpdateStateLand();
				break;

			case SkiJumperState.STATE_PRE_REPLAY:
				UpdateStatePreReplay();
				break;

			case SkiJumperState.STATE_REPLAY:
				UpdateStateReplay();
			break;
		}
		
		// Time advances after the handler runs, so the first frame of a new state sees a state
		// time of 0.
		myStateTime += Globals.deltaTime();
		myStateTicks ++;
		
		// Each smoothed value closes deltaTime of the remaining gap per frame, a frame-rate-based
		// exponential ease.
		mySmoothHeadHeight += Globals.deltaTime() * (myHeadHeight - mySmoothHeadHeight);
		mySmoothHeadDistance += Globals.deltaTime() * (myHeadDistance - mySmoothHeadDistance);
	}

	/// <summary>
	/// After 0.5 s it records the FELL event, and after 4 s it plays the scoring flash once; the
	/// sub-state counter makes each fire only once. Snow keeps spawning at full rate.
	/// </summary>
	void UpdateStateFall()
	{
		// Mark event after half a second
		if (myStateTime > 0.5f && mySubStateCounter == 0)
		{
			mySubStateCounter ++;
			ReplaySetEvent(JumperEvent.FELL);
		}

		// Play scoring noise after 4 sec
        if (myStateTime > 4.0f && mySubStateCounter == 1)
		{
		    mySubStateCounter++;
			AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_FLASH, 1);
        }

		GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.MOVE_ON, 1.0f, true);

		// Only while touching the landing surface does it align to that surface and brake.
		if (myPhysicsObject.isCollideingWithLanding())
		{
			transform.rotation = MyDefaultReorientation;
			myLookRotation = Quaternion.Lerp(myLookRotation, myPhysicsObject.getCollisionSurfaceRotation(), 
				0.1f);

			transform.rotation *= myLookRotation;

			// The speed cap shrinks by 0.1 per second of state time and never exceeds the impact
			// speed. Example: 25 m/s at 2 s caps at 24.8.
			float slowDown = Mathf.Clamp(myRigidBody.velocity.magnitude - myStateTime * 0.1f, 0, myLandingSpeed);
			myRigidBody.velocity = Vector3.ClampMagnitude(myRigidBody.velocity, slowDown);
		}
	}

	/// <summary>
	/// It stops recording after 10 s, records LANDED at 0.5 s and plays the scoring flash at 4 s.
	/// The body then brakes gently, is pulled toward x = 0, is kept from sliding back, and the
	/// camera pulls away.
	/// </summary>
	void UpdateStateLand()
	{
		// stop recording the replay after 10 sec
		if (myStateTime > 10.0f)
		{
            myRecordReplayFlag = false;
		}

		// Mark event after half a second
		if (myStateTime > 0.5f && mySubStateCounter == 0)
		{
			mySubStateCounter ++;
			ReplaySetEvent(JumperEvent.LANDED);
		}

		// Play scoring noise after 4 sec
		if (myStateTime > 4.0f && mySubStateCounter == 1)
		{
		    mySubStateCounter++;
			AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_FLASH, 1);
		}
										
		transform.rotation = MyDefaultReorientation;
		myLookRotation = Quaternion.Lerp(myLookRotation, myPhysicsObject.getCollisionSurfaceRotation(), 
			0.1f);

		transform.rotation *= myLookRotation;

		// The decay of 0.0005 per second is far gentler than a fall's, so a landed jumper keeps
		// rolling out.
		float slowDown = Mathf.Clamp(myRigidBody.velocity.magnitude - myStateTime * 0.0005f, 0, myLandingSpeed);

		float startCenterX = myRigidBody.position.x;

		// Beyond 1 unit from x = 0, the push toward the centre grows with the offset and the speed
		// cap. Example: x = 2 and a cap of 20 give a force of 400 times deltaTime.
		if (Mathf.Abs(startCenterX) > 1)
		{
			Vector3 center = Vector3.right;
			
			if (startCenterX > 0) 
			{
				center = Vector3.left;		
			}
			
			center *= Mathf.Abs(startCenterX * (slowDown * 10));

			myRigidBody.AddForce(center * Globals.deltaTime());
		}

		Vector3 newVelocity = Vector3.ClampMagnitude(myRigidBody.velocity, slowDown);
		
		// Safeguard for negative z
		if (newVelocity.z < 0) 
			newVelocity.z = 0;

		myRigidBody.velocity = newVelocity;

		// Update snow particle amount relative to direction and velocity

		float snowMultiplyer = Mathf.Min(GetVelocityInKph() * (1.0f / 120.0f), 1.0f);
		GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.MOVE_ON, snowMultiplyer, true);


		// Camera movement
		Vector3 jumperPosition = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
		jumperPosition.z += 0.30f;

		// The look point drops from 0.25 to 0.6 below the head over the first second. After 1.2 s
		// it moves up to 10 units forward with quadratic easing, reaching the full 10 at about
		// 7.87 s.
		float camHeightOffset = -0.25f;
		camHeightOffset -= 0.35f * Mathf.Clamp(myStateTime * 1.0f, 0, 1);
		jumperPosition.y += camHeightOffset;

		if (myStateTime > 1.2f)
		{
			float cameraZoomOutFactor = (myStateTime - 1.2f) * 0.15f;
			
			if (cameraZoomOutFactor > 1) 
				cameraZoomOutFactor = 1.0f;

			cameraZoomOutFactor = Maths.Quadratic(cameraZoomOutFactor);

			jumperPosition.z += 10 * cameraZoomOutFactor;
		}

		myCamLookPos = jumperPosition;


		// move mesh as physics transform moves
		transform.position = myPhysicsObject.GetComponent<Rigidbody>().position + new Vector3(0,myFloorYOffsetLanded,0);
	}

	/// <summary>
	/// Blends between samples 0 and 1 using state time, so the jumper moves from the first recorded
	/// pose toward the second. After 0.9 s it switches to STATE_REPLAY.
	/// </summary>
	void UpdateStatePreReplay()
	{
		int index = 1;

		// calculate Lerp t
		float t = findLerpT(index-1, index);

		// save current index, in case another UpdateStatePreReplay is called
		myReplayPosIndex = index;
		
		transform.position = GetLerpPos(index -1, index, t);
		transform.rotation = GetLerpRotation(index -1, index, t);
		
		if (myStateTime > 0.9f)
		{
			// double up on reset, we don't want to get stuck if both statemachines are updated during the same frame
			SetState(SkiJumperState.STATE_REPLAY);
		}
	}

	/// <summary>
	/// Each frame it interpolates the pose between the sample pair around the current state time.
	/// It replays due animation triggers and events, fires due particles, and publishes the play
	/// time for isReplayFinished.
	/// </summary>
	void UpdateStateReplay()
	{
		int index = getReplayPosIndex(myReplayPosIndex);
		
		// Index 0 means there is no earlier sample to blend from: the buffer is empty or holds one
		// sample.
		if (index == 0)
			return;
		
		// calculate Lerp t
		float t = findLerpT(index-1, index);
		
		// save current index, in case another UpdateStateReplay is called
		myReplayPosIndex = index;
		
		transform.position = GetLerpPos(index -1, index, t);
		transform.rotation = GetLerpRotation(index -1, index, t);
		
		//============================================
		// check for playback events
		//============================================
		for (int i=myReplayEventIndex; i<myReplayEventBuffer.Count; i++)
		{
			// check if stamp time stamp, and find first one
			if (myStateTime > myReplayEventBuffer[i].myTimeStamp)
			{
				int animTrigger = myReplayEventBuffer[i].myAnimTrigger;
				JumperEvent jumperEvent = myReplayEventBuffer[i].myJumperEvent;
								
				if (animTrigger != -1)
				{
					AnimationTrigger(animTrigger);
					myReplayEventIndex ++;
				}

				if (jumperEvent != JumperEvent.NONE)
				{
					myReplayPlayBackEventFlags |= (int)jumperEvent;
				}
				break;
			}
		}

		//============================================
		// check for particle triggers
		//============================================
		for (int i=myReplayParticleIndex; i<myReplayParticleBuffer.Count; i++)
		{
			// Every remaining entry stamped no later than one 60th of a second ahead of state time
			// is fired this frame, and the cursor moves past each entry fired.
			int handleMultipleParticlesStampedAtSameSpot = 0;

			// check if stamp time stamp, and find first one
			if (myStateTime+ ( 1.0f / 60.0f) > myReplayParticleBuffer[i].myTimeStamp)
			{
				GameParticles.Instance().TriggerParticle(myReplayParticleBuffer[i].myParticleType, myReplayParticleBuffer[i].myParticleFloatVariable, false);
				handleMultipleParticlesStampedAtSameSpot++;
			}
			
			myReplayParticleIndex += handleMultipleParticlesStampedAtSameSpot;
		}

		//============================================
		// store particle history
		//============================================
		List<GameParticles.ParticleHistory> historyList = GameParticles.Instance().getHistoryList();

		if (historyList.Count > 0)
		{	
			for (int i=0; i < historyList.Count; i++)
			{
				ReplayParticleData a;

				a.myParticleType = historyList[i].myType;
				a.myTimeStamp = myReplayRecordTime;
				a.myTriggered = false;
				a.myParticleFloatVariable = historyList[i].myFloatVariable;

				myReplayParticleBuffer.Add(a);
			}
		}

		// isReplayFinished compares this time against the total record time.
		myReplayPlayTime = myStateTime;
	}
	
	//=============================================
	float findLerpT(int p1Index, int p2Index)
	{
		float totalTime = myReplayPositionBuffer[p2Index].myTimeStamp - myReplayPositionBuffer[p1Index].myTimeStamp;
		float currentTime = myStateTime - myReplayPositionBuffer[p1Index].myTimeStamp;

		if (totalTime <= 0)
			return 0;

		return currentTime / totalTime;
	}

	Vector3 GetLerpPos(int p1Index, int p2Index, float t)
	{
		// get start and end
		Vector3 p0 = myReplayPositionBuffer[p1Index].myPosition;
		Vector3 p1 = myReplayPositionBuffer[p2Index].myPosition;

		return Vector3.Lerp(p0, p1, t);
	}
	
	Quaternion GetLerpRotation(int p1Index, int p2Index, float t)
	{
		// get start and end
		Quaternion p0 = myReplayPositionBuffer[p1Index].myRotation;
		Quaternion p1 = myReplayPositionBuffer[p2Index].myRotation;
		
		return Quaternion.Lerp(p0, p1, t);
	}

	/// <summary>
	/// Scans forward from the cursor for the first sample stamped after the current state time. It
	/// returns the last index when the scan reaches the end or starts at or past it, and 0 for an
	/// empty buffer.
	/// </summary>
	int getReplayPosIndex(int aStartIndex)
	{
		int start = aStartIndex;
		int end = myReplayPositionBuffer.Count-1;

		if (end < 0)
		{
			Debug.Log("Replay Error buffer is zero");
			return 0;
		}

		// make sure not to index out of range
		if (start >= end)
				return end;

		while (myReplayPositionBuffer[start].myTimeStamp <= myStateTime)
		{
			start ++;

			// make sure not to index out of range
			if (start > end)
				return end;
		}

		return start;
	}

	public float GetApproxLandingTime()
	{
		return myApproxLandingTime;
	}

	/// <summary>
	/// Each frame it estimates the time to the K point, adds camera roll to the balance sum and
	/// opens landing concentration when landing is near. On touching the landing surface it picks
	/// land or fall; otherwise it applies wind and steers the camera toward the hill.
	/// </summary>
	void UpdateStateJumping()
	{
		Vector3 velocity = myRigidBody.velocity;
		float velocityFloat = velocity.magnitude;
				
		Vector3 kPoint = TrackData.Instance().GetHillKPos();
		Vector3 currPoint = myRigidBody.position;

		float lengthToK = kPoint.z - currPoint.z;

		// Example: a multiplier of 1.1 gives 0.785; 50 m to K at 25 m/s then gives 50 times 0.785
		// divided by 25, about 1.57 s.
		float slidingSpeedMultiplierFactorized = 0.7f + 0.85f * ((mySlidingSpeedMultiplier - 1.0f));

		float expectedLandingTime = lengthToK * slidingSpeedMultiplierFactorized / velocityFloat;
		 
		myApproxLandingTime = expectedLandingTime;
		//============================
		// Update balance average
		//============================
		myBalanceTicks++;
		myBalanceTotal += GameCamera.Instance().getCombinedCameraRoll();

		//=================================
		// setup end of jump for concentration
		//=================================
		if (expectedLandingTime < 2.0f && myConcentratePhase == 1)
		{
			// Happens once, when the estimate first drops under 2 s after launch concentration:
			// the timer restarts with no delay, and the HUD shows phase 2.
			initConcentrationTimer();
			myConcentratePhase = 2;
			Hud.Instance().EnableConcentrate(true, 2);
						
			if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO &&
			    SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
			{	
			    Hud.Instance().HideDirectionSlider();
			}
			else
			{
				Hud.Instance().TutorialSliderHideTiltArrows();
			}
		}
		
		if (myPhysicsObject.isCollideingWithLanding())
		{
			float concentrationConstraintLand = myConcentrationResultLand;

			float avgBalance = 0.0f;
			
			// The guard skips the division when the roll sum is zero, which covers a tick count of
			// zero.
			if (Mathf.Abs(myBalanceTotal) > 0.0f)
				avgBalance = Mathf.Abs(myBalanceTotal) / (float)myBalanceTicks;

			setBalanceResultJumping(avgBalance);
			
			// Graded on landing concentration: GOOD, EXCELLENT and TOO_EARLY all land, and
			// TOO_LATE falls.
			switch (getConcentrationState(1.0f - concentrationConstraintLand))
			{
				case ConcentrationState.GOOD:
					SetState(SkiJumperState.STATE_LAND);
					break;

				case ConcentrationState.EXCELLENT:
		    		SetState(SkiJumperState.STATE_LAND);
					break;

    			case ConcentrationState.TOO_EARLY:
		    		SetState(SkiJumperState.STATE_LAND);
					break;

    			case ConcentrationState.TOO_LATE:
		    	    SetState(SkiJumperState.STATE_FALL);
					break;
			}
		}
		else
		{
			// While jumping don't run physics simulation, only the wind..
			if (myStateTime > 0.2f)
			{
				// Add Wind based on balance during fly phase
				float concentrationConstraintJump = 1.0f - getConcentrationResultJump();					
				    
				// Sideways wind is scaled by 1000 times the miss from a perfect jump result,
				// forward wind by 120 times wind strength, and vertical wind is removed. Example:
				// a jump result of 0.9 scales x by 100.
				Vector3 windDirection = Wind.Instance().GetWindAsDirectionVector();
				windDirection.x *= concentrationConstraintJump * 1000.0f;
			    windDirection.z *= 120.0f * Wind.Instance().GetWindStrength();
				windDirection.y = 0.0f;
				myRigidBody.AddForce(windDirection * Globals.deltaTime());
			}

			// Ramps from 0 to 1 over the first second of flight and scales how far the look point
			// has turned toward the hill.
			float percent = Mathf.Min(myStateTime * 1, 1);

			//========================
			// update camera position
			//========================
		    Vector3 jumperPos = SkiJumperData.Instance().GetActiveSkiJumper().getPosition();
			Vector3 hillPosNow = TrackData.Instance().GetHillKPos();
			hillPosNow.x = jumperPos.x;
			
			float percentToK = TrackData.Instance().GetPercentToKPoint(myRigidBody.position);
			
			//===========================================================
			// Constraint look at transition, yet still an adjustment
			// to add when high level (delay in adapting to speed)
			//===========================================================
			percentToK *= percent;

			// Start and end look points are 100 units from the camera along the current view and
			// along the direction to the hill target, so the blend between them turns the view at
			// a steady distance.
			Vector3 startCameraLookAt = myCamLookPos - myCamPos;
			startCameraLookAt.Normalize();
			startCameraLookAt *= 100;
			startCameraLookAt += myCamPos;
				
			// The target is 5 ahead of K and always at least 10 ahead of the jumper. A raycast of
			// up to 100 units drops it onto the ground below.
			Vector3 hillPosStable = hillPosNow + new Vector3(0, 0, 5);

			if (jumperPos.z > hillPosStable.z - 10)
			{
				hillPosStable.z = jumperPos.z + 10;
			}
			
			RaycastHit rayHit;
			
			if (Physics.Raycast(hillPosStable, new Vector3(0, -1, 0), out rayHit, 100.0f))
			{
				hillPosStable = rayHit.point;
			}
			
			Vector3 endCameraLookAt = hillPosStable - myCamPos;
			endCameraLookAt.Normalize();
			endCameraLookAt *= 100;
			endCameraLookAt += myCamPos;
			
			myCamLookPos = Vector3.Lerp(startCameraLookAt, endCameraLookAt, percentToK);
		}
	}


	void ProcessVelocity()
	{
		// Speed in m/s, read after the state handler has run; GetVelocity, GetVelocityInKph and
		// the next recorded frame use it.
		myCurrentSpeed = myRigidBody.velocity.magnitude;
	}

	public Vector3 GetSkisPosition()
	{
		// Takes the second skinned mesh renderer as the skis, so it needs at least two renderers
		// in the order GetComponentsInChildren returns them.
		return mySkinnedMeshRenderers[1].transform.position;
	}

	public Transform GetSkisTransform()
	{
		return mySkinnedMeshRenderers[1].transform;
	}

	public float GetVelocity()
	{
		return myCurrentSpeed;
	}

	public float GetVelocityInKph()
	{
		return Globals.MPS_TO_KPH(myCurrentSpeed);
	}
	
	/// <summary>
	/// Speed of the sample under the playback cursor, converted to km/h.
	/// </summary>
	public float GetReplayVelocity()
	{
		return Globals.MPS_TO_KPH(myReplayPositionBuffer[myReplayPosIndex].myVelocity);
	}

	/// <summary>
	/// Horizontal distance from take-off to the current replay sample, scaled to track units and
	/// never shown beyond the final jump distance.
	/// </summary>
	public float GetReplayDistance()
	{
		Vector3 dist = myReplayPositionBuffer[myReplayPosIndex].myPosition - myJumpStartPosition;
		dist.y = 0;
		float distFloat = dist.magnitude;
		
		distFloat *= TrackData.Instance().GetCurentTrackKDistanceMultiplier();
		
		if (distFloat > getJumpDistance())
		{
			distFloat = getJumpDistance();
		}
		
		return distFloat;
	}

	/// <summary>
	/// Only z counts: the distance runs from the ramp end to 1.5 past the landing z, scaled by the
	/// track multiplier. Example: ramp end at z 0 and landing at z 100 give 101.5 times the
	/// multiplier.
	/// </summary>
	public float getJumpDistance()
	{
		Vector3 rampEndPos = TrackData.Instance().GetRampEndPos();
		rampEndPos.x = rampEndPos.y = 0;
		
		Vector3 currPos = new Vector3(0, 0, myJumpEndPosition.z);
		currPos.z += 1.5f;
		
		float dist = (currPos - rampEndPos).magnitude;

		return dist * TrackData.Instance().GetCurentTrackKDistanceMultiplier();
	}

	/// <summary>
	/// Each frame it gathers balance, spawns snow, pushes the body down the ramp and caps its
	/// speed, and aligns the mesh to the surface. Near the end it turns the camera toward the hill,
	/// then launches once the ramp end is reached, and opens launch concentration 1.5 s before it.
	/// </summary>
	void UpdateStateSliding()
	{
		float percentAlongRamp = TrackData.Instance().GetPercentageAlongRamp(transform.position);

		if (percentAlongRamp > 0.3f && mySubStateCounter == 0)
		{
			// Once past 30% of the ramp, the spectator is disabled one time.
			mySubStateCounter ++;
			TrackData.Instance().DisableSpectator();
		}

		myBalanceTicks++;
		myBalanceTotal += GameCamera.Instance().getCombinedCameraRoll();
		
		// Update snow particle amount relative to direction and velocity
		float snowMultiplyer = Mathf.Min(GetVelocityInKph() * (1.0f / 120.0f), 1.0f);
		GameParticles.Instance().TriggerParticle(GameParticles.ParticleTriggerType.MOVE_ON, snowMultiplyer, true);

		if (isFppView())
		{
			// Head camera targets: close in first-person view, higher and behind otherwise.
			myHeadHeight = 0.35f;
		    myHeadDistance = 0.35f;
		}
		else
		{
			myHeadHeight = 1.6f;
			myHeadDistance = -3.2f;
		}
	    
	    float concentrationConstraintLaunch = myConcentrationResultLaunch;
	    
	    float flightSP = 100 * SkiCareer.getSkillTotal(ItemsData.Skill.FLIGHT);
	    float takeOffSP = 100 * SkiCareer.getSkillTotal(ItemsData.Skill.TAKEOFF);
	    float inrunSP = 100 * SkiCareer.getSkillTotal(ItemsData.Skill.INRUN);
	    float enduranceSP = 100 * SkiCareer.getSkillTotal(ItemsData.Skill.INRUN);
	    
	    // Apply speedboost sideway speed		
		// Start of by 4000m/s 
		// add a max of 7500m/s depending on concentration ok
		float pushSpeed = 4000.0f;

		// The push starts at 4000. For the first 2 s it gains up to 7500 more from the launch
		// result. Example: a result of 0.8 gives 10000.
		if (myStateTime < 2.0f)
		{
			pushSpeed += 7500.0f * concentrationConstraintLaunch;
		}
		
		// Apply ForForces

		Quaternion rotation = myPhysicsObject.getCollisionSurfaceRotation();
		
		// The forward push is rotated by the ramp surface rotation. It is applied only when its
		// y/z angle is negative, meaning it points down the slope.
		Vector3 physicsGravity = rotation * (Vector3.forward * pushSpeed);

		float angle = Mathf.Atan2(physicsGravity.y, physicsGravity.z) * Mathf.Rad2Deg;
		
		// less than or else u can fall out of the material on some dips!
		if (angle < 0)
		{
			myRigidBody.AddForce(physicsGravity * Globals.deltaTime());
		}

		// Example: 115 km/h caps the body near 31.9 m/s.
		myRigidBody.velocity = Vector3.ClampMagnitude(myRigidBody.velocity, Globals.KPH_TO_MPS(myMaximumSlidingVelocityInKMS));

		SaveData.Instance().StatsSetHighestSpeed(Globals.MPS_TO_KPH(myRigidBody.velocity.magnitude));

		// Apply RampNormal
		myLookRotation = Quaternion.Lerp(myLookRotation, myPhysicsObject.getCollisionSurfaceRotation(), 
			0.1f);

		transform.rotation = MyDefaultReorientation;
		transform.rotation *= myLookRotation;
		
		//-------------------------------------------
		// Camera Movement
		//-------------------------------------------
		if (percentAlongRamp > 0.75f)
		{
			// Maps the last quarter of the ramp to 0..1 and eases it in. Example: 0.875 along the
			// ramp gives 0.5 before easing.
			percentAlongRamp -= 0.75f;
			percentAlongRamp *= 4.0f;
			percentAlongRamp = Maths.QuadraticIn(percentAlongRamp);

			// The look target is 5 units past the ramp end and 0.25 above it.
			Vector3 hillPos = TrackData.Instance().GetRampEndPos() + new Vector3(0, 0.25f, 5);

			Vector3 startCameraLookAt = myCamLookPos - myCamPos;
			startCameraLookAt.Normalize();
			startCameraLookAt *= 100;
			startCameraLookAt += myCamPos;
		
	        Vector3 endCameraLookAt = hillPos - myCamPos;
			endCameraLookAt.Normalize();
			endCameraLookAt *= 100;
			endCameraLookAt += myCamPos;

			myCamLookPos = Vector3.Lerp(startCameraLookAt, endCameraLookAt, percentAlongRamp);

			// common jumper pos
			Vector3 jumperPosition = GameManager.Instance().GetCurrentJumper().getBonePosition(JumperBones.BodyBones.HEAD);
	
			jumperPosition.y -= 0.3f;
		
			myCamPos = jumperPosition;
			// The camera sinks up to 0.15 further below the head as the ramp end nears.
			myCamPos.y -= 0.15f * percentAlongRamp;
		}

		mySlidingDist = (transform.position - myStartSlidingPosition).magnitude;

		float endOfRampDistance = TrackData.Instance().GetDistanceToRampEnd(transform.position);
		float totalRampDistance = TrackData.Instance().GetDistanceToRampEnd(myStartPosition);
		
		// Leaves the ramp when within 0.5 of its end or after covering the full start-to-end
		// distance, so the launch still happens if the distance check misses.
		if (endOfRampDistance < 0.5f || mySlidingDist >= totalRampDistance)
		{
			float avgBalance = 0.0f;

			if (Mathf.Abs(myBalanceTotal) > 0.0f)
				avgBalance = Mathf.Abs(myBalanceTotal) / (float)myBalanceTicks;

			setBalanceResultSliding(avgBalance);

			// The launch velocity ignores the current speed: the full cap goes forward with 0.5
			// m/s upward, and spin is cleared.
			Vector3 jumpVelocity = new Vector3(0, 0.5f, Globals.KPH_TO_MPS(myMaximumSlidingVelocityInKMS));

			myRigidBody.velocity		= jumpVelocity;
			myRigidBody.angularVelocity = new Vector3(0.0f, 0.0f, 0.0f);

			SetState(SkiJumperState.STATE_JUMPING);
			return;
		}
		

		float velocityFloat = myRigidBody.velocity.magnitude;
		// At zero speed the float division gives infinity, so concentration cannot open on that
		// frame.
		float timeToEnd = endOfRampDistance / velocityFloat;

		if (timeToEnd < 1.5f && myConcentratePhase == 0)
		{
			initConcentrationTimer();
			
			myConcentratePhase = 1;
			Hud.Instance().EnableConcentrate(true, 1);
			
			if (SaveData.Instance().GetGamePlayMode() == Settings.SettingsGameMode.MODE_PRO &&
			    SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
			{	
			    Hud.Instance().HideDirectionSlider();
			}
			else
			{
				Hud.Instance().TutorialSliderHideTiltArrows();
			}
		}
	}

	public float GetDistToEndOfRamp()
	{
		return TrackData.Instance().GetDistanceToRampEnd(transform.position);
	}

	/// <summary>
	/// Raycasts up to 10 units down from the body and moves to sitting once the hit object is
	/// tagged RampCollideMesh.
	/// </summary>
	void UpdateStateAwake()
	{
		RaycastHit rayHit;
		
		if (Physics.Raycast(myRigidBody.position + new Vector3(0, 0, 0), new Vector3(0, -1, 0), out rayHit, 10.0f))
		{
			if (rayHit.collider.gameObject.tag == "RampCollideMesh")
				SetState(SkiJumperState.STATE_SIT);
		}	
	}

	/// <summary>
	/// On touching the ramp it aligns the mesh to the surface, stops the simulation and seeds the
	/// look rotation. Speed is always capped at 4/3 m/s.
	/// </summary>
	void UpdateStateSit()
	{
		if (myPhysicsObject.isCollideingWithRamp())
		{
			transform.rotation = MyDefaultReorientation;
			transform.rotation *= myPhysicsObject.getCollisionSurfaceRotation();
			
			myPhysicsObject.OnStopSimulation();

			myLookRotation = myPhysicsObject.getCollisionSurfaceRotation();
		}
		
		float endVelocity = 4.0f / 3.0f;
		
		myRigidBody.velocity = Vector3.ClampMagnitude(myRigidBody.velocity, endVelocity);
	}

	void UpdateStateWaiting()
	{
	}

	
	/// <summary>
	/// True while the start delay set by initConcentrationTimer is still counting down.
	/// </summary>
	public bool hasConcentrationDelay()
	{
		if (myConcentrateDelayTimer <= 0.0f)
			return false;
		
		return true;
	}

	public bool isConcentrating()
	{
		return myIsConcentrating;
	}

	/// <summary>
	/// The first half of each timer cycle counts as going in, the second half as going out;
	/// getConcentrationState uses this to tell early from late.
	/// </summary>
	public ConcentrationDirection getConcentrationDirection()
	{
		if (myConcentationTimer >= 0.5f)
			return ConcentrationDirection.GOING_OUT;
		
		return ConcentrationDirection.GOING_IN;
	}

	/// <summary>
	/// Forces a perfect stop at 0.5, so the phase result is 1 plus any skill bonus, capped at 1.
	/// </summary>
	public void setConcentrationResultMax(int aJumpPhaseIndex)
	{
		myConcentationTimer = 0.5f;
		
		setConcentrationResult(aJumpPhaseIndex);
	}

	public void resetConcentrationResults()
	{
        myConcentrationResultLaunch = 0;
        myConcentrationResultJump = 0;
        myConcentrationResultLand = 0;
	}

	public void setConcentrationResult(int aJumpPhaseIndex)
	{	
		// On first click, setConcentrationResult is called
		// This is the result of concentration used for input!
		
		//=======================================================
		// The value of concentration is between 0 and 0,5
		// or 0.5 and 1 //Just ONE or the other !.
        // Add the skill boost so the range becomes
        // 0 to 0.55 or 0.45 to 1
		//=======================================================
		
		float concentrationValue = 1.0f - (Mathf.Abs(myConcentationTimer - 0.5f) * 2.0f); 

		// Base value is 1 at the midpoint and 0 at either end of the cycle. Each phase adds 0.001
		// per skill point, up to 0.1, and the total is capped at 1. Example: timer 0.55 gives 0.9,
		// and a focus skill of 100 raises it to 1. Other indexes only log and store nothing.
		switch (aJumpPhaseIndex)
		{
			case 0:
				float concentrationJumpSkill = 0.001f * Mathf.Min((float)SkiCareer.getSkillTotal(ItemsData.Skill.FOCUS), 100.0f);
				myConcentrationResultLaunch = Mathf.Min(concentrationValue + concentrationJumpSkill, 1.0f);
				break;
						
			case 1:
				float concentrationTakeOff = 0.001f * Mathf.Min((float)SkiCareer.getSkillTotal(ItemsData.Skill.TAKEOFF), 100.0f);
				myConcentrationResultJump = Mathf.Min(concentrationValue + concentrationTakeOff, 1.0f);
				break;

			case 2:
				float concentrationLanding = 0.001f * Mathf.Min((float)SkiCareer.getSkillTotal(ItemsData.Skill.LANDING), 100.0f);
				myConcentrationResultLand = Mathf.Min(concentrationValue + concentrationLanding, 1.0f);
				break;
				
			default:
				Debug.Log("Invalide JumpPhase passed to SkiJumper:setConcentrationResult()");
				break;
		}
	}
	
	public void setBalanceResultSliding(float aAverageRotation)
	{
		myBalanceSliding = CalcBalance(aAverageRotation);
	}
	
	public void setBalanceResultJumping(float aAverageRotation)
	{
		myBalanceJumping = CalcBalance(aAverageRotation);
	}
	
	public float getBalanaceResultSliding()
	{
		return myBalanceSliding;
	}

	public float getBalanceResultJumping()
	{
		return myBalanceJumping;
	}

	public float getBalanceResultTotal()
	{
		// Mean of the two phase balances, each 0..1.
		return 0.5f * (myBalanceSliding + myBalanceJumping);
	}
	
	/// <summary>
	/// Maps the average roll 0..50 to a balance of 1..0, and anything at or beyond 50 to 0.
	/// Example: 10 gives 0.8.
	/// </summary>
	private float CalcBalance(float aAverageRotation)
	{
        aAverageRotation = Mathf.Clamp(aAverageRotation, 0.0f, 50.0f);
        aAverageRotation *= 0.02f;
        aAverageRotation = 1.0f - aAverageRotation;

        return aAverageRotation;
	}

	public float getConcentrationResultLaunch()
	{
		return myConcentrationResultLaunch;
	}
	
	public float getConcentrationResultJump()
	{
		return myConcentrationResultJump;
	}
	
	public float getConcentrationResultLand()
	{
		return myConcentrationResultLand;
	}

	/// <summary>
	/// Below 0.1 is EXCELLENT and below 0.2 is GOOD. Any larger miss is TOO_EARLY or TOO_LATE
	/// depending on the current timer half, not on when the result was taken.
	/// </summary>
	public ConcentrationState getConcentrationState(float aValue)
	{
		if (aValue < 0.1f) 
            return ConcentrationState.EXCELLENT;
		
		if (aValue < 0.2f) 
            return ConcentrationState.GOOD;
		
		if (getConcentrationDirection() == ConcentrationDirection.GOING_IN)
			return ConcentrationState.TOO_EARLY;

		return ConcentrationState.TOO_LATE;
	}

	/// <summary>
	/// Grades the live timer position, using the same doubled distance from 0.5.
	/// </summary>
	public ConcentrationState getConcentrationState()
	{
		return getConcentrationState(2.0f * Mathf.Abs(myConcentationTimer - 0.5f));
	}
	
	public int getConcentrationNumCycles()
	{
		return myConcentrationCycles;
	}

	/// <summary>
	/// Restarts the cycle at 0 with the value at 1 and the cycle count cleared; the optional delay
	/// holds the timer still first.
	/// </summary>
	void initConcentrationTimer(float aDelay = 0.0f)
	{
		myConcentrateDelayTimer = aDelay;
		myConcentationValue = 1.0f;
		myConcentationTimer = 0.0f;
		myConcentrationCycles = 0;
	}

	public bool IsConcentrationLocked()
	{
		return myConcentrationLock;
	}
	
	public bool IsConcentrationLockedForTutorial()
	{
		return myLockConcentrationForTutorial;
	}

	/// <summary>
	/// Switching the tutorial lock either way also releases any freeze already in place.
	/// </summary>
	public void lockConcentrationForTutorial(bool aState)
	{
		myLockConcentrationForTutorial = aState;
		myConcentrationLock = false;
	}


	/// <summary>
	/// Runs only while the concentration HUD is active. After any delay it advances the wrapping
	/// timer at the current phase's speed, unless frozen. It then derives the shaped value, applies
	/// the tutorial freeze at 0.5 and counts upward crossings of 0.6.
	/// </summary>
	void updateConcentrationTimer()
	{
		if (!Hud.Instance().isConcentrationHudActive())
		{
			myIsConcentrating = false;
			return;
		}
		
		myIsConcentrating = true;

		if (myConcentrateDelayTimer > 0.0f)
		{
			myConcentrateDelayTimer -= Globals.deltaTime();
			myConcentrationCycles = 0;
			return;
		}

		float lastTime = myConcentationTimer;

		// Cycle lengths: phase 0 takes 5 s, phase 1 takes 2.5 s and phase 2 about 2.2 s; any other
		// phase keeps the last speed.
		switch(myConcentratePhase)
		{
			case 0:
				myConcentrationTimerSpeed = 0.2f;
				break;

			case 1:
				myConcentrationTimerSpeed = 0.4f;
				break;

			case 2:
				myConcentrationTimerSpeed = 0.45f;
				break;
		}


		if (!myConcentrationLock)
			myConcentationTimer += Globals.deltaTime() * myConcentrationTimerSpeed;

		 // Wraps the timer into 0..1, so each cycle starts over at 0.
		 myConcentationTimer = Mathf.Repeat(myConcentationTimer, 1.0f);
		
		// calculate 0 - 1 -> 1 - 0
		float value = Mathf.Abs(myConcentationTimer - 0.5f);
		value *= 2;
		
		// The shaped value is 0 at the midpoint and rises toward 1 at the ends.
		value = Maths.Quadratic(value);
		
		myConcentationValue = value;
		
		// Lock at Launching state - when key points changes
	    if (myLockConcentrationForTutorial)
	    {
			if (myConcentationTimer >= 0.5f && lastTime < 0.5f)
			{
				myConcentationTimer = 0.5f;
				myConcentrationLock = true;
			}
		}

		// if we're going up...				
		if (myConcentationTimer >= 0.6f && lastTime < 0.6f)
		{
			// Counting only crossings of 0.6 means each full cycle adds one, once the timer passes
			// the good window.
			myConcentrationCycles++;
		}
		
	}

	public float getConcentrationValue()
	{
		return myConcentationValue;
	}
	
	public float getConcentrationTimer()
	{
		return myConcentationTimer;
	}

	public Quaternion getLookRotation()
	{ 
		return myLookRotation;
	}

	public Vector3 getBonePosition(JumperBones.BodyBones aBone)
	{
		return myJumperBones.getBonePosition(aBone);
	}

	public Quaternion getBoneRotation(JumperBones.BodyBones aBone)
	{
		return myJumperBones.getBoneRotation(aBone);
	}

	public Vector3 getPosition()
	{
		return transform.position;
	}

	public Transform getSkisTransform()
	{
		return mySkisObject.transform;
	}

	public SkiJumperPhysics GetPhysicsObject()
	{
		return myPhysicsObject;
	}
	
	/// <summary>
	/// Creates the physics body and caches its Rigidbody before any Start runs. It also builds the
	/// default rotation and keeps the object alive across scene loads.
	/// </summary>
	void Awake() 
	{
        myJumperBones = gameObject.GetComponent<JumperBones>();
		myPhysicsObject =  Instantiate(myPhysicsPrefab.GetComponent<SkiJumperPhysics>());
		myRigidBody = myPhysicsObject.GetComponent<Rigidbody>();
		MyDefaultReorientation = Quaternion.Euler(MyDefaultReorientationAngles);
		DontDestroyOnLoad(gameObject); //fixed error on android
		myAnimator = gameObject.GetComponent<Animator>();
		myLookRotation = Quaternion.identity;
	}

	/// <summary>
	/// The order matters: state first, then the concentration timer, then the speed sample, then
	/// the recorded frame. The frame therefore stores this frame's pose, speed and pending
	/// triggers, and particle history is cleared before any handler adds to it.
	/// </summary>
	void Update() 
	{
		if (GameManager.Instance().isGamePaused())
		    return;

		GameParticles.Instance().clearFrameHistory();

		UpdateState();
	    updateConcentrationTimer();
       
		ProcessVelocity();
				
		if (myRecordReplayFlag)
		{
			SaveReplayFrame();
		}
	}

	bool AnimatorIsPlaying()
	{
		// True until the current layer 0 state reaches the end of its first play.
		if (myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// True while layer 0 is in any other state, or while the given state is still short of its
	/// end.
	/// </summary>
	bool AnimatorIsPlaying(int aStateName)
	{
		if (myAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash !=  aStateName)
		{	
		    return true;
		}

		if (myAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the current pose and speed, adds an event entry only when a trigger or event is
	/// pending, and copies this frame's particle history, all under the same time stamp.
	/// </summary>
	void SaveReplayFrame()
	{
		ReplayPositionData data;

		data.myPosition = transform.position;
		data.myRotation = transform.rotation;
		data.myTimeStamp = myReplayRecordTime;
		data.myVelocity = myCurrentSpeed;

		myReplayPositionBuffer.Add(data);

		if (myReplayRecordAnimTrigger != -1 || myReplayRecordEvent != JumperEvent.NONE)
		{
			ReplayEventData eventData;
			eventData.myTimeStamp = myReplayRecordTime;
			eventData.myAnimTrigger = myReplayRecordAnimTrigger;
			eventData.myJumperEvent = myReplayRecordEvent;
			eventData.myTriggered = false;
	
			myReplayEventBuffer.Add(eventData);
		}
		
		myReplayRecordAnimTrigger = -1;
		myReplayRecordEvent = JumperEvent.NONE;

	    List<GameParticles.ParticleHistory> historyList = GameParticles.Instance().getHistoryList();

		if (historyList.Count > 0)
		{
			for (int i=0; i < historyList.Count; i++)
			{
				ReplayParticleData a;
				a.myParticleType = historyList[i].myType;
				a.myTimeStamp = myReplayRecordTime;
				a.myTriggered = false;
				a.myParticleFloatVariable = historyList[i].myFloatVariable;

				myReplayParticleBuffer.Add(a);
			}
		}

		// The clock advances after stamping, so the first recorded frame is stamped 0, which
		// UpdateStateReplay needs to start from sample 0.
		myReplayRecordTime += Time.deltaTime;
	}

	/// <summary>
	/// Gives 0 to 1 linearly for skill totals up to 55. Beyond 55 it adds 1/1200 per point,
	/// counting at most 245 extra points. Example: 30 gives about 0.545, 100 gives 1.0375, and 300
	/// or more gives about 1.204.
	/// </summary>
	float getMultiplerForSkill(ItemsData.Skill aSkill)
	{
        float skillSoft = 55.0f;
		
        float result = (1.0f / skillSoft) * Mathf.Min((float)SkiCareer.getSkillTotal(aSkill), skillSoft);
	    
	    if (SkiCareer.getSkillTotal(aSkill) > skillSoft)
	    {
		  result += (1.0f / 1200.0f) * (Mathf.Min(SkiCareer.getSkillTotal(aSkill) - skillSoft, 300.0f - skillSoft));
	    }

        return result;
	}
}
