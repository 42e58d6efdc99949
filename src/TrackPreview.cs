/*
 * On each enable, shows the current track's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrackPreview : MonoBehaviour {

    public Text myTrackNameText;

    void OnEnable()
    {
        myTrackNameText.text = TrackData.Instance().GetTrackName();
    }
}
