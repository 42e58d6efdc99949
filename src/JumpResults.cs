using UnityEngine;
using UnityEngine.UI;

public class JumpResults : MonoBehaviour
{
	//
	// local members
	//
	private float myStateTime;
	private bool myActiveFlag;

	//
	// global members
	//
	private float myDisplayTime = 4.0f;
	public Text myProfileNameText;
	public Text myJumpDistanceText;
	public Text myJumpScoreText;
	
	public Text myJudgeScore1;
	public Text myJudgeScore2;
	public Text myJudgeScore3;
	public Text myJudgeScore4;
	public Text myJudgeScore5;
	
	//texts to fade out if below High/Low score
	//text canvas alpha
	public CanvasGroup myJudgeScore1Group;
	public CanvasGroup myJudgeScore2Group;
	public CanvasGroup myJudgeScore3Group;
	public CanvasGroup myJudgeScore4Group;
	public CanvasGroup myJudgeScore5Group;

	// ------------------------------------------
	// ANY MODE - QUALIFY
	public Text myFailedToQualifyText;

	public GameObject myPlaceBar;
	public Text myPlaceText;
	public Image myPlayerFlagImage;

	//
	// Use this for initialization
	//
	void Start () 
	{
	}
	
	void OnEnable() 
	{
		// profile name
		myProfileNameText.text = SaveData.Instance().getProfileUsername();

		// Without a cup there is no placing, so the place bar and the qualify message are hidden.
		if( GameHandler.Instance().GetSkiCup() == null )
		{
			myFailedToQualifyText.gameObject.SetActive(false);
			myPlaceBar.SetActive( false );
		}
		else
		{
			int playerPos;
			if( GameManager.Instance().getJumpNumer() == 1 )
			{
				playerPos = GameHandler.Instance().CupResultsGetPlayerPosition();
			}
			else
			{
				playerPos = GameHandler.Instance().CupResultsGetPlayerPositionFor2ndJump();
			}

			myPlaceBar.SetActive( true );
			myPlaceText.text = CupData.Instance().getPlaceString(playerPos);

			// A first place on either jump reports this achievement.
			if (playerPos == 1)
				SkiSocial.Instance().ReportAchievementComplete( SkiSocial.kAchievementNewHope );


			// After the first jump of a cup, any place below 30 means the jumper did not qualify
			// for the second.
			if( (GameHandler.Instance().GetSkiCup() != null) && (GameManager.Instance().getJumpNumer() == 1) && (playerPos > 30) )
			{
				myFailedToQualifyText.gameObject.SetActive(true);
			}
			else
			{
				myFailedToQualifyText.gameObject.SetActive(false);
			}
		}
		
		myPlayerFlagImage.sprite = SaveData.Instance().getProfileNationFlag();

		// let's calculate all the information for the judges and overall score and display the results
		myActiveFlag = true;
		myStateTime = 0.0f;
		
		if( SkiJumperData.Instance().GetActiveSkiJumper() != null )
		{
			float distance = SkiJumperData.Instance().GetActiveSkiJumper().getJumpDistance();
			myJumpDistanceText.text = distance.ToString( "F1" ) + "m";
		}

		// check if all 5 Judges Scored 20 * Perfect Scoress**,; to reward player 
		if (GameManager.Instance().GetPlayerJumpJudgeResult(0) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(1) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(2) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(3) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(4) >= 20.0f) 
		{
			SaveData.Instance().StatsIncreasePerfectScores();
		}

		// check if all 5 Judges Scored 20 * Perfect Scoress**,; to reward player 
		if (GameManager.Instance().GetPlayerJumpJudgeResult(0) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(1) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(2) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(3) >= 20.0f && GameManager.Instance().GetPlayerJumpJudgeResult(4) >= 20.0f) 
		{
		    SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementStylish);
		}
		
		// update the ui
		myJudgeScore1.text = GameManager.Instance().GetPlayerJumpJudgeResult(0).ToString( "F1" );
		myJudgeScore2.text = GameManager.Instance().GetPlayerJumpJudgeResult(1).ToString( "F1" );
		myJudgeScore3.text = GameManager.Instance().GetPlayerJumpJudgeResult(2).ToString( "F1" );
		myJudgeScore4.text = GameManager.Instance().GetPlayerJumpJudgeResult(3).ToString( "F1" );
		myJudgeScore5.text = GameManager.Instance().GetPlayerJumpJudgeResult(4).ToString( "F1" );
		// Starting at 20 means a row of 20s keeps lowest at judge 0.
		float lowestScore = 20f;
		int lowest = 0;

		for (int x = 0; x < 5; x++)
		{
			float score = GameManager.Instance().GetPlayerJumpJudgeResult(x);
			if (score < lowestScore)
			{
				lowestScore = score;
				lowest = x;
			}
		}

		float highestScore = 0f;
		int highest = 0;
		
		for (int x = 0; x < 5; x++)
		{
			float score = GameManager.Instance().GetPlayerJumpJudgeResult(x);
			// Ties go to the later judge, so when all scores are equal lowest is judge 0 and
			// highest is judge 4, and two different judges are dimmed.
			if (score >= highestScore)
			{
				highestScore = score;
				highest = x;
			}
		}

		//all scores to highest alpha first
		myJudgeScore1Group.alpha = myJudgeScore2Group.alpha = myJudgeScore3Group.alpha = myJudgeScore4Group.alpha = myJudgeScore5Group.alpha = 1;


		//to darken the lowest/highest scored judges' score texts, check which judge has the lowest/highest, and set the relevant text's canvasGroup alpha to 0.4

		if ((lowest == 0 || highest == 0))//for the first judge's score text
		{
			myJudgeScore1Group.alpha = 0.4f;
		}
		
		if ((lowest == 1) || highest == 1)//for the second judge's score text
		{
			myJudgeScore2Group.alpha = 0.4f;
		}
		
		if ((lowest == 2) || highest == 2)//for the third judge's score text
		{
			myJudgeScore3Group.alpha = 0.4f;
		}
		
		if ((lowest == 3) || highest == 3)//for the fourth judge's score text
		{
			myJudgeScore4Group.alpha = 0.4f;
		}
		
		if ((lowest == 4) || highest == 4)//for the fifth judge's score text
		{
			myJudgeScore5Group.alpha = 0.4f;
		}

		myJumpScoreText.text = GameManager.Instance().GetPlayerJumpScore().ToString();
	}
	
	// Update is called once per frame
	void Update () 
	{
        if (myActiveFlag)
		{
			myStateTime += Time.deltaTime;
			// After 4 seconds the screen tells its children to close, once.
			if (myStateTime > myDisplayTime)
			{
				gameObject.BroadcastMessage("OnMessageClose", 0.5f);
				myActiveFlag = false;
			}
		}
	}
}
