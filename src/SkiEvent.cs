/*
 * Holds one event's track, best finishing position, points and lock state, plus a link naming the
 * cup and event index that finishing it should unlock.
 */
using UnityEngine;

/*
     			Name: SkiEvent.cs
           	Description: This class stores requirments for a ski event. Such as track, rank, points, and career mode unlockables
      */

[System.Serializable]
public class SkiEvent
{
    public int trackIndex;
    public int myBestPosition;
    public float myPoints;

    bool myLocked;

    SkiCup.SkiCupType myNextEventUnlockCup;
    /// <summary>
    /// Until SetNextEventUnlock is called, this is 0 and the cup is CONTINENTAL_CUP (the enum
    /// defaults), so haveNextEventToUnlock reports true. Only a negative index means there is no
    /// successor.
    /// </summary>
    int myNextEventUnlockIndex;

    public SkiEvent(int aTrackIndex, bool isLocked)
    {
        trackIndex = aTrackIndex;
        myLocked = isLocked;
    }

    public bool haveNextEventToUnlock()
    {
        return (myNextEventUnlockIndex >= 0);
    }

    public int getNextEventIndex()
    {
        return myNextEventUnlockIndex;
    }

    public SkiCup.SkiCupType getNextEventCupType()
    {
        return myNextEventUnlockCup;
    }

    public void SetNextEventUnlock(SkiCup.SkiCupType aCupType, int anEventIndex)
    {
        myNextEventUnlockCup = aCupType;
        myNextEventUnlockIndex = anEventIndex;
    }

    public bool isLocked()
    {
        return myLocked;
    }

    public void unlock()
    {
        myLocked = false;
    }
}
