using UnityEngine;

/// <summary>
/// One hill: an asset shared by TrackData's track list and CupData's cup line-ups, so both point at
/// the same objects and GetTrackIndex can find a cup's hill in TrackData.
/// </summary>
public class Track : ScriptableObject
{
    public string trackNameDisplay;
    public float trackKDistance;
    public float realReferenceKDistance;
    public int trackSceneID;
    public float speedMultiplier = 1.0f;
    public Sprite trackUIImage;
    public bool locked;
    public float hillRecord;
    public float personalBest;
    public SkiSocial.LeaderboardIndex myLeaderboardIndex;

    public Color CentreCircleColor;
    public Color CentreCircleGreenColor;
    public Color CircleInColor;
    public Color CircleOutColor;

    /// <summary>
    /// Position of this hill in TrackData's track list, -1 when it is not there.
    /// </summary>
    public int GetTrackIndex()
    {
        return TrackData.Instance().GetTrackIndex(this);
    }
}
