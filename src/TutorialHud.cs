/*
 * Runs the ski-jump tutorial overlay as a state machine. SetState does each state's entry work,
 * such as showing panels or slowing the jumper. Update advances a per-state timer and calls
 * UpdateState, which watches the active jumper and camera to pick the next state. The balance path
 * leads through sliding and jump-direction hints to waiting for landing, and toggles the jumper's
 * tutorial concentration lock on the way. The tap states close their panels and return to
 * STATE_NONE.
 */
using UnityEngine;

public class TutorialHud :MonoBehaviour 
{
	///////////////////
	//	GameObjects  //
	///////////////////

	public GameObject myTitle;
	public TutorialCentreMessage myTutorialCentreMessage;
	public GameObject myTutorialTiltMarkers;
	public GameObject myBottomBackgroundPanel;
	public GameObject myCasualInstructionPanel;
	public GameObject myProInstructionTapCharged;
	public GameObject myProInstructionToBalance;

	///////////////////
	//	Enums        //
	///////////////////
	public enum TutorialHudState
	{
		STATE_NONE,
		STATE_INTRO,
		STATE_INSTRUCT_TAP_CIRCLE_GREEN,
		STATE_INSTRUCT_TAP_CHARGED,
		STATE_INSTRUCT_TO_BALANCE,
		STATE_INTRUCT_HELP_DIRECTION_SLIDING,
		STATE_READY_TO_JUMP,
		STATE_INTRUCT_HELP_DIRECTION_JUMPING,
		STATE_WAIT_TO_LAND_LOCK,
		STATE_WAIT_TO_REMOVE_LAND_LOCK
	}

	///////////////////
	//	Private      //
	///////////////////

	TutorialHudState myState;
	/// <summary>
	/// Holds the state before the last SetState call; leaving STATE_NONE does not overwrite it. For
	/// example, after TAP_CIRCLE_GREEN, then NONE, then INTRO, it still reports TAP_CIRCLE_GREEN.
	/// </summary>
	TutorialHudState myLastState;
	/// <summary>
	/// Seconds spent in STATE_READY_TO_JUMP, measured with GameManager.deltaTime rather than the
	/// Time.deltaTime used for myStateTime.
	/// </summary>
	float myReadyToJumpTime;
	float myStateTime;
	/// <summary>
	/// Sliding speed cap used during STATE_INSTRUCT_TO_BALANCE; the jumper's own values are saved
	/// first and restored when balancing ends.
	/// </summary>
	float mySlowMoVelocity = 4.0f;
	
	///
	/// PUBLIC
	///
	public void SetState(TutorialHudState aState)
	{
		if(myState != TutorialHudState.STATE_NONE)
		{
			myLastState = myState;
		}
		// leaving the intro closes its title
		if(myState == TutorialHudState.STATE_INTRO && aState != TutorialHudState.STATE_INTRO)
		{
			DisableTitle();
		}
		myState = aState;
		// Reset on every entry, including re-entering the same state, so the 4-second balance
		// timer starts from zero.
		myStateTime = 0.0f;
		switch(aState)
		{
		case TutorialHudState.STATE_INTRO:		//State entry
			EnableTitle();
			break;

		case TutorialHudState.STATE_INSTRUCT_TAP_CIRCLE_GREEN:
			myBottomBackgroundPanel.SetActive(true);
			myCasualInstructionPanel.SetActive(true);
			break;

		case TutorialHudState.STATE_INSTRUCT_TAP_CHARGED:
			myBottomBackgroundPanel.SetActive(true);
			myProInstructionTapCharged.SetActive(true);
			break;

		case TutorialHudState.STATE_INSTRUCT_TO_BALANCE:
			myBottomBackgroundPanel.SetActive(true);
			myProInstructionToBalance.SetActive(true);
			// Saves maximum and current velocity before capping, so the later restore calls bring
			// back the values from before the slow-down.
			SkiJumperData.Instance().GetActiveSkiJumper().saveMaximumSlidingVeloity();
			SkiJumperData.Instance().GetActiveSkiJumper().saveVelocity();
			SkiJumperData.Instance().GetActiveSkiJumper().setSldingMaximumVelovityInKMS(mySlowMoVelocity,0);
			break;

		case TutorialHudState.STATE_READY_TO_JUMP:
			break;
		}
	}

	public TutorialHudState GetLastState()
	{
		return myLastState;
	}
	
	private void EnableTitle()
	{
		myTitle.SetActive(true);
	}

	private void DisableTitle()
	{
		myTitle.BroadcastMessage("OnMessageClose", 2.5f);
	}

	public void EnableTiltArrows(bool aState)
	{
		if(aState)
		{
			myTutorialTiltMarkers.SetActive(true);
		}
		else
		{
			myTutorialTiltMarkers.SetActive(false);
		}
	}

	void Update()
	{
		myStateTime += Time.deltaTime;
		UpdateState();
	}

	public void UpdateState()
	{
		switch(myState)
		{
		case TutorialHudState.STATE_INTRO:				//State			
			break;

		case TutorialHudState.STATE_INSTRUCT_TAP_CIRCLE_GREEN:	//State
			if(SkiJumperData.Instance().GetActiveSkiJumper().isAfterWaiting())
			{
				myCasualInstructionPanel.BroadcastMessage("OnMessageClose", 0.25f);
				myBottomBackgroundPanel.BroadcastMessage("OnMessageClose", 0.25f);
				Hud.Instance().HideChargeButton();
				SetState(TutorialHudState.STATE_NONE);
			}
			break;

		case TutorialHudState.STATE_INSTRUCT_TAP_CHARGED:	//State
			if(SkiJumperData.Instance().GetActiveSkiJumper().isAfterWaiting())
			{
				myProInstructionTapCharged.BroadcastMessage("OnMessageClose", 0.5f);
				myBottomBackgroundPanel.BroadcastMessage("OnMessageClose", 0.5f);
				Hud.Instance().HideChargeButton();
				SetState(TutorialHudState.STATE_NONE);
			}
			break;

		case TutorialHudState.STATE_INSTRUCT_TO_BALANCE:			//State
			// After 4 s of balancing, hands over to the sliding hints, undoes the slow-down,
			// closes the panels and, with touch controls, hides the slider.
			if(myStateTime > 4.0f)
			{
				SetState(TutorialHudState.STATE_INTRUCT_HELP_DIRECTION_SLIDING);
				SkiJumperData.Instance().GetActiveSkiJumper().restoreMaximumSlidingVeloity();
				SkiJumperData.Instance().GetActiveSkiJumper().restoreVelocity();
				myProInstructionToBalance.BroadcastMessage("OnMessageClose", 0.5f);
				myBottomBackgroundPanel.BroadcastMessage("OnMessageClose", 0.5f);
				if(SaveData.Instance().GetControlSystem() == Settings.SettingsControlSystem.TOUCH)
				{
					Hud.Instance().TutorialSliderHideAnimation();
				}

			}
			break;

		case TutorialHudState.STATE_INTRUCT_HELP_DIRECTION_SLIDING:
			// Left, right or timeout on the centre message follows whichever roll correction the
			// camera reports as needed.
			if(GameCamera.Instance().CameraRollNeedsLeft())
			{
				myTutorialCentreMessage.Left();
			}
			else if(GameCamera.Instance().CameraRollNeedsRight())
			{
				myTutorialCentreMessage.Right();
			}
			else
			{
				myTutorialCentreMessage.Timeout();
			}	

			float distToRampEnd = SkiJumperData.Instance().GetActiveSkiJumper().GetDistToEndOfRamp();
			// Within 30 units of the ramp end the concentration lock is applied once; within 6
			// units, the next state depends on whether the jumper is already concentrating.
			if(distToRampEnd < 30 && !SkiJumperData.Instance().GetActiveSkiJumper().IsConcentrationLockedForTutorial())
			{
				SkiJumperData.Instance().GetActiveSkiJumper().lockConcentrationForTutorial(true);
			}
			if(distToRampEnd < 6)
			{
				if(SkiJumperData.Instance().GetActiveSkiJumper().isConcentrating())
				{
					myReadyToJumpTime = 0;
					SetState(TutorialHudState.STATE_READY_TO_JUMP);
				}
				else
				{
					SetState(TutorialHudState.STATE_INTRUCT_HELP_DIRECTION_JUMPING);
				}
			}
			break;

		
		case TutorialHudState.STATE_READY_TO_JUMP:
			myReadyToJumpTime += GameManager.deltaTime();
			// If the concentration HUD is gone, the timer jumps to 10, so both thresholds below
			// pass in the same frame and the state exits at once.
			if(!Hud.Instance().isConcentrationHudActive())
			{
				myReadyToJumpTime = 10.0f;
			}
			// From 1 s the lock is released; past 1.2 s the velocities are restored and the jump
			// hints take over.
			if(myReadyToJumpTime > 1)
			{
				SkiJumperData.Instance().GetActiveSkiJumper().lockConcentrationForTutorial(false);
			}
			if(myReadyToJumpTime > 1.2f)
			{
				SkiJumperData.Instance().GetActiveSkiJumper().restoreMaximumSlidingVeloity();
				SkiJumperData.Instance().GetActiveSkiJumper().restoreVelocity();
				SkiJumperData.Instance().GetActiveSkiJumper().lockConcentrationForTutorial(false);
				SetState(TutorialHudState.STATE_INTRUCT_HELP_DIRECTION_JUMPING);
			}
			break;

		case TutorialHudState.STATE_INTRUCT_HELP_DIRECTION_JUMPING: //State
			if(GameCamera.Instance().CameraRollNeedsLeft())
			{
				myTutorialCentreMessage.Left();
			}
			else if(GameCamera.Instance().CameraRollNeedsRight())
			{
				myTutorialCentreMessage.Right();
			}
			else
			{
				myTutorialCentreMessage.Timeout();
			}

			// Concentrating ends the hint and starts the landing wait; once concentration stops
			// there, the lock is released and the tutorial goes idle.
			if(SkiJumperData.Instance().GetActiveSkiJumper().isConcentrating())
			{
				myTutorialCentreMessage.Timeout();
				SetState(TutorialHudState.STATE_WAIT_TO_LAND_LOCK);
			}
			break;

		case TutorialHudState.STATE_WAIT_TO_LAND_LOCK:
			if(!SkiJumperData.Instance().GetActiveSkiJumper().isConcentrating())
			{
				SkiJumperData.Instance().GetActiveSkiJumper().lockConcentrationForTutorial(false);
				SetState(TutorialHudState.STATE_NONE);
			}
			else
			{
				break;
			}
			break;

		case TutorialHudState.STATE_WAIT_TO_REMOVE_LAND_LOCK:
			break;
		}
	}
}
