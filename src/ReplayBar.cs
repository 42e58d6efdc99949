/*
 * Replay overlay. While the active jumper is still on the ramp, it shows the replay speed. On the
 * first frame after take-off, it fires the Move trigger and shows the distance panel with a
 * placeholder. From then on, the distance is updated each frame. OnEnable resets the panels and
 * the animator for the next replay.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReplayBar : MonoBehaviour {

    public Text mySpeedText;
    public Text myDistanceText;
    public GameObject mySpeedInterface;
    public GameObject myDistanceInterface;

    public Image myCountryFlag;
    public Text myProfileNameText;

    private bool isMeasuringDistance;

    /// <summary>
    /// Animator on the speed panel, fetched in Awake so OnEnable can already fire Reset on it.
    /// </summary>
    private Animator myAnimator;


    /// <summary>
    /// Trigger names are hashed once per instance instead of on each SetTrigger call.
    /// </summary>
    private int myMoveUpTrigger = Animator.StringToHash("Move");
    private int myResetTrigger = Animator.StringToHash("Reset");

    void Awake()
    {
        myAnimator = mySpeedInterface.GetComponent<Animator>();
    }


    void OnEnable()
    {
        myProfileNameText.text = SaveData.Instance().getProfileUsername();
        myCountryFlag.sprite = SaveData.Instance().getProfileNationFlag();
        isMeasuringDistance = false;
        myDistanceInterface.gameObject.SetActive(false);
        // Reset puts the speed panel back before a new replay starts.
        myAnimator.SetTrigger(myResetTrigger);
        isMeasuringDistance = false;
    }

    void Update()
    {
        // With no active jumper, nothing is updated.
        if (SkiJumperData.Instance().GetActiveSkiJumper())
        {
            if (!SkiJumperData.Instance().GetActiveSkiJumper().replayHasLeftRamp())
            {
                float speed = SkiJumperData.Instance().GetActiveSkiJumper().GetReplayVelocity();
                mySpeedText.text = speed.ToString("F1") + "km/h";
            }
            else
            {
                // isMeasuringDistance makes Move fire once per replay; that first frame shows the
                // placeholder, and later frames show the real distance.
                if (!isMeasuringDistance)
                {
                    isMeasuringDistance = true;
                    myAnimator.SetTrigger(myMoveUpTrigger);
                    myDistanceInterface.gameObject.SetActive(true);
                    myDistanceText.text = ".00m";
                }
                else
                {
                    float distance = SkiJumperData.Instance().GetActiveSkiJumper().GetReplayDistance();
                    myDistanceText.text = distance.ToString("F1") + "m";
                }

            }
        }
    }
}
