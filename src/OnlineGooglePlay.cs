/*
 * Shows the sign-in button while signed out, and the achievements and leaderboards buttons while
 * signed in. Presses are forwarded to SkiSocial with a click sound. The login state is read on
 * enable and then polled every 3 seconds.
 */
using UnityEngine;

public class OnlineGooglePlay : MonoBehaviour {

    public GameObject m_signInButton;
    public GameObject m_achievementsButton;
    public GameObject m_leaderboardsButton;

    private bool m_isLoggedIn = false;
    private float m_loginPollTime = 0.0f;

    private void Update()
    {
        m_loginPollTime += Time.deltaTime;
        if (m_loginPollTime > 3.0f)
        {
            m_loginPollTime = 0;
            // The buttons are touched only when the state has changed, so after a login they can
            // take up to 3 seconds to switch.
            if(m_isLoggedIn != SkiSocial.isLoggedIn)
            {
                UpdateButtonDisplay();
            }
        }
    }

    private void OnEnable()
    {
        UpdateButtonDisplay();
    }

    public void OnSignInPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SkiSocial.Instance().Login();
    }

    public void OnLeaderboardsPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SkiSocial.Instance().DisplayLeaderboards();
    }

    public void OnAchievementsPressed()
    {
        AudioManager.Instance().PlayEffect(AudioManager.AudioSfxClips.SFX_MENU_CLICK);
        SkiSocial.Instance().DisplayAchievements();
    }

    private void UpdateButtonDisplay()
    {
        m_isLoggedIn = SkiSocial.isLoggedIn;
        // Resetting the poll timer restarts the 3-second wait after each refresh.
        m_loginPollTime = 0;

        // Each button is optional, and unassigned ones are skipped.
        if(m_signInButton)
        {
            m_signInButton.SetActive(!m_isLoggedIn);
        }

        if (m_achievementsButton)
        {
            m_achievementsButton.SetActive(m_isLoggedIn);
        }

        if (m_leaderboardsButton)
        {
            m_leaderboardsButton.SetActive(m_isLoggedIn);
        }
    }

}
