/*
 * Builds and tracks one career cup. The constructor picks a builder by cup type, and that builder
 * turns the track list from CupData into SkiEvent entries, fills the competitor field and sets the
 * SP reward and cup lock. Progress is read from the events: an event counts as done once its
 * myPoints is above zero. Standings come from sorting a copy of the competitor list, so the stored
 * order keeps the player at index 0 for GetPlayerPoints. UnlockNextEvent follows an event's link,
 * which may point into another cup that is reached through SkiCareer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/*
     			Name: SkiCup.cs
           	Description: This class stores all the requirments for the current ski cup that the player have selected.
      */


[System.Serializable]
public class SkiCup
{
    /// <summary>
    /// SkiSeason uses the numeric values as list indices and adds its cups in this same order.
    /// SKI_CUP_INVALID marks that no cup was chosen.
    /// </summary>
    public enum SkiCupType
    {
        CONTINENTAL_CUP,
        WORLD_CUP,
        TOURNAMENT_CUP,
        SKI_FLYING_CUP,
        TEAM_TOUR_CUP,
        SKI_CUP_INVALID,
    }

    /// <summary>
    /// Events are kept in track order, and every completion check reads myPoints from these
    /// entries.
    /// </summary>
    List<SkiEvent> myEvents = new List<SkiEvent>();
    /// <summary>
    /// For any cup built by a create method, index 0 is the player entry.
    /// </summary>
    List<Competitor> myCompetitors = new List<Competitor>();
    /// <summary>
    /// Defaults to locked. Each create method then sets it, and only the continental cup is left
    /// open.
    /// </summary>
    bool myIsLockedFlag = true;
    bool myHaveNotifiedAsComplete;

    int mySPReward;

    SkiCupType myType;

    /// <summary>
    /// SKI_CUP_INVALID matches no case, which leaves a cup with no events and no competitors that
    /// stays locked.
    /// </summary>
    public SkiCup(SkiCupType aCupType)
    {
        myType = aCupType;
        myHaveNotifiedAsComplete = false;

        switch (aCupType)
        {
            case SkiCupType.CONTINENTAL_CUP:
                createContinentalCup();
                break;
            case SkiCupType.WORLD_CUP:
                createWorldCup();
                break;
            case SkiCupType.TOURNAMENT_CUP:
                createTournamentCup();
                break;
            case SkiCupType.SKI_FLYING_CUP:
                createSkiFlyingCup();
                break;
            case SkiCupType.TEAM_TOUR_CUP:
                createTeamTourCup();
                break;
        }
    }

    public bool isLocked()
    {
        return myIsLockedFlag;   
    }

    public void unlock()
    {
        myIsLockedFlag = false;
    }

    private void createContinentalCup()
    {
        Track[] tracks = CupData.Instance().GetContinentalCupTracks();

        for (int i = 0; i < tracks.Length; i++)
        {
            // Only the first event starts unlocked, because i != 0 locks every later one.
            SkiEvent e = new SkiEvent(tracks[i].GetTrackIndex(), i != 0);

            // Links each event to the one after it in this cup, and the last gets -1, which
            // SkiEvent treats as nothing to unlock. With 3 tracks the links are 0→1, 1→2 and 2→-1.
            int nextIndex = (i + 1 < tracks.Length) ? (i + 1) : -1;

            e.SetNextEventUnlock(SkiCupType.CONTINENTAL_CUP, nextIndex);

            myEvents.Add(e);
        }

        createCompetitorsBasedOnSeasonsComplete();

        mySPReward = 50;
        myIsLockedFlag = false;
    }

    private void createWorldCup()
    {
        // World cup events get no links here. SkiSeason.createWorldCupUnlockFlow sets them once
        // all cups exist, because they point into other cups.
        Track[] tracks = CupData.Instance().GetWorldCupTracks();
        
        for (int i = 0; i < tracks.Length; i++)
        {
            SkiEvent e = new SkiEvent(tracks[i].GetTrackIndex(), (i != 0));

            myEvents.Add(e);
        }

        createCompetitorsBasedOnSeasonsComplete();

        mySPReward = 80;
        myIsLockedFlag = true;
    }

    private void createTournamentCup()
    {
        Track[] tracks = CupData.Instance().GetFourHillsTracks();

        for (int i = 0; i < tracks.Length; i++)
        {
            // Every event starts locked and opens only through links set by SkiSeason.
            myEvents.Add(new SkiEvent(tracks[i].GetTrackIndex(), true));
        }

        createCompetitorsBasedOnSeasonsComplete();

        mySPReward = 40;
        myIsLockedFlag = true;
    }

    private void createSkiFlyingCup()
    {
        Track[] tracks = CupData.Instance().GetSkiFlyingTracks();

        for (int i = 0; i < tracks.Length; i++)
        {
            myEvents.Add(new SkiEvent(tracks[i].GetTrackIndex(), true));
        }

        createCompetitorsBasedOnSeasonsComplete();

        mySPReward = 40;
        myIsLockedFlag = true;
    }

    private void createTeamTourCup()
    {
        Track[] tracks = CupData.Instance().GetTeamTourTracks();

        for (int i = 0; i < tracks.Length; i++)
        {
            myEvents.Add(new SkiEvent(tracks[i].GetTrackIndex(), true));
        }

        // Uses a fixed AI range instead of the careers-completed tiers: the player plus AI indices
        // 4 to 52, which is 50 entries.
        CreateCompetitors(4, 53);

        mySPReward = 40;
        myIsLockedFlag = true;
    }

    private void createCompetitorsBasedOnSeasonsComplete()
    {
        // More completed careers shift the field to lower AI indices. Any count other than 0 or 1
        // uses the 0 to 48 range, and every range gives the player plus 49 AI entries.
        switch (SaveData.Instance().getNumberOfCareersCompleted())
        {
            case 0:
                CreateCompetitors(50, 99);
                break;
            case 1:
                CreateCompetitors(25, 74);
                break;
            case 2:
            default:
                CreateCompetitors(0, 49);
                break;
        }
    }

    public List<Competitor> GetCompetitorList()
    {
        return myCompetitors;
    }

    public int GetCompetitorCount()
    {
        return myCompetitors.Count;
    }

    public Competitor GetCompetitor(int aIndex)
    {
        return myCompetitors[aIndex];
    }

    public SkiCupType getCupType()
    {
        return myType;
    }

    public int getNumEvents()
    {
        return myEvents.Count;
    }

    public int getSPReward()
    {
        return mySPReward;
    }

    public bool haveStarted()
    {
        // Only the first event is checked, so a cup has started once event 0 has points above
        // zero. An empty event list throws here.
        if (myEvents[0].myPoints > 0)
        {
            return true;
        }

        return false;
    }

    public bool haveFinished()
    {
        // A cup counts as finished when its last event has points, whatever the earlier events
        // hold.
        if (myEvents[myEvents.Count - 1].myPoints > 0)
        {
            return true;
        }

        return false;
    }

    public bool haveFinishedEvent(int anEventIndex)
    {
        if (myEvents[anEventIndex].myPoints > 0)
        {
            return true;
        }

        return false;
    }

    public bool hasNotifiedAsComplete()
    {
        return myHaveNotifiedAsComplete;
    }

    public void SetNotifiedAsComplete()
    {
        myHaveNotifiedAsComplete = true;
    }

    public SkiEvent getEvent(int aIndex)
    {
        return myEvents[aIndex];
    }

    int findEventIndex(SkiEvent aEvent)
    {
        return myEvents.FindIndex(d => d == aEvent);
    }

    void CreateCompetitors(int aFrom, int aTo)
    {
        // AI index -1 marks the player. GetPlayerPoints and GetPlayerPosition depend on that
        // marker and on this entry coming first.
        myCompetitors.Add(new Competitor(-1)); // player competitor

        // aTo is exclusive, so (50, 99) adds AI indices 50 to 98.
        for (int i = aFrom; i < aTo; i++)
        { 
            myCompetitors.Add(new Competitor(i));
        }
    }

    public SkiEvent getNextEvent(SkiEvent aEvent)
    {
        // Returns the following event in this cup only while the event has a link set. The link's
        // target cup is not checked here.
        if (!hasNextEvent(aEvent))
        {
            return null;
        }

        int index = findEventIndex(aEvent);

        if (index + 1 < myEvents.Count)
        {
            return myEvents[index + 1];
        }

        return null;
    }

    public bool hasNextEvent(SkiEvent aEvent)
    {
        return aEvent.haveNextEventToUnlock();
    }

    public bool UnlockNextEvent(SkiEvent aEvent)
    {
        if (!aEvent.haveNextEventToUnlock())
        {
            Debug.Log("No more events to unlock");
            return false;
        }

        // The target may be in another cup, so the lookup goes through SkiCareer and not through
        // this cup's own list.
        SkiCupType nextCupType = aEvent.getNextEventCupType();

        int index = aEvent.getNextEventIndex();

        SkiCareer.getSkiCup(nextCupType).getEvent(index).unlock();

        Debug.Log("Unlocked ski cup " + (int)nextCupType + " event index: " + index);

        return true;
    }

    public int GetPlayerPoints()
    {
        // Relies on the player being at index 0, where CreateCompetitors puts it.
        return myCompetitors[0].GetPoints();
    }

    public int Get1StPlacePoints()
    {
        // Sorts a copy so that myCompetitors keeps the player at index 0. The result relies on the
        // comparer placing the leader first.
        List<Competitor> competitors = new List<Competitor>();
        for (int i = 0; i < myCompetitors.Count; i++)
        {
            competitors.Add(myCompetitors[i]);
        }

        competitors.Sort(Competitor.SortCompetitorsByPoints);

        return competitors[0].GetPoints();
    }

    public int GetPlayerPosition()
    {
        List<Competitor> competitors = new List<Competitor>();
        for (int i = 0; i < myCompetitors.Count; i++)
        {
            competitors.Add(myCompetitors[i]);
        }

        competitors.Sort(Competitor.SortCompetitorsByPoints);

        int position = 0;

        // Walks the sorted copy until it reaches the entry with AI index -1. If the player is
        // third, position stops at 2 and the method returns 3.
        for (; competitors[position].GetAIPlayerIndex() != -1 && position < competitors.Count; position++) { }

        return position + 1; // b/c 1st place is not 0
    }

    public Competitor GetCompetitorForPosition(int aPosition)
    {
        List<Competitor> competitors = new List<Competitor>();

        for(int i = 0; i < myCompetitors.Count; i++)
        {
            competitors.Add(myCompetitors[i]);
        }

        competitors.Sort(Competitor.SortCompetitorsByPoints);

        return competitors[aPosition];
    }

    public int GetCupCompletePercent()
    {
        int total = myEvents.Count;
        int numCompleted = 0;

        for (int k = 0; k < myEvents.Count; k++)
        {
            if(myEvents[k].myPoints > 0)
            {
                numCompleted++;
            }
        }

        // Also returns 0 for an empty event list, before the division is reached.
        if (numCompleted == 0)
        {
            return 0;
        }

        // The percentage is truncated: 1 of 3 events gives 0.333, so the result is 33.
        float percentCompleted = (float)numCompleted / total;
        return (int)(percentCompleted * 100);
    }

    public int GetNumEventsComplete()
    {
        int numCompleted = 0;

        for (int k = 0; k < myEvents.Count; k++)
        {
            if (myEvents[k].myPoints > 0)
            {
                numCompleted++;
            }
        }

        return numCompleted;
    }
}
