using UnityEngine;

/// <summary>
/// The hills of each cup, in event order, on Loader's cupData prefab. The arrays hold the same Track
/// assets as TrackData; a hill may appear more than once in a cup.
/// </summary>
public class CupData : MonoBehaviour
{
    static CupData s_instance = null;

    public Track[] myContinentalCupTracks;
    public Track[] myWorldCupTracks;
    public Track[] myFourHillsTracks;
    public Track[] mySkiFlyingTracks;
    public Track[] myTeamTourTracks;

    void Awake()
    {
        s_instance = this;
    }

    public static CupData Instance()
    {
        return s_instance;
    }

    public Track[] GetContinentalCupTracks()
    {
        return myContinentalCupTracks;
    }

    public Track[] GetWorldCupTracks()
    {
        return myWorldCupTracks;
    }

    public Track[] GetFourHillsTracks()
    {
        return myFourHillsTracks;
    }

    public Track[] GetSkiFlyingTracks()
    {
        return mySkiFlyingTracks;
    }

    public Track[] GetTeamTourTracks()
    {
        return myTeamTourTracks;
    }

    public int GetNumContinentalCupTracks()
    {
        return myContinentalCupTracks.Length;
    }

    public int GetNumFourHillsTracks()
    {
        return myFourHillsTracks.Length;
    }

    public int GetNumSkiFlyingTracks()
    {
        return mySkiFlyingTracks.Length;
    }

    public int GetNumTeamTourTracks()
    {
        return myTeamTourTracks.Length;
    }

    /// <summary>
    /// English ordinal of a 1-based place: 1st, 2nd, 3rd, 4th, 11th, 12th, 13th, 21st, 111th.
    /// </summary>
    public string getPlaceString(int aPlace)
    {
        string suffix = "th";
        int lastTwoDigits = aPlace % 100;

        if (lastTwoDigits < 11 || lastTwoDigits > 13)
        {
            switch (aPlace % 10)
            {
                case 1:
                    suffix = "st";
                    break;
                case 2:
                    suffix = "nd";
                    break;
                case 3:
                    suffix = "rd";
                    break;
            }
        }

        return aPlace + suffix;
    }
}
