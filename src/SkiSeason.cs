/*
 * Owns the five career cups and drives progression between them. The constructor builds every cup,
 * then createWorldCupUnlockFlow wires per-event links that interleave world cup events with the
 * tournament, ski flying and team tour cups. CheckForCompleteCup raises the finished notice once
 * per finished cup. CheckToUnlockCups opens at most one cup per call, and when no cup is left to
 * open and the world cup is done, it marks the career complete. Totals such as completion percent
 * and place counts come from scanning every event of every cup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

/*
 *     	Name: SkiSeason.cs
 *      Description: This class stores all of the user's current skiing stats and progression.
 */


[System.Serializable]
public class SkiSeason
{
    /// <summary>
    /// Only setHasCompletedCareer sets this. CheckToUnlockCups reads it so that a career is
    /// finished once.
    /// </summary>
    bool myHasCompletedCarrerFlag = false;

    /// <summary>
    /// Cups are added in enum order so that GetCup can index this list by the enum's numeric value.
    /// </summary>
    public List<SkiCup> myCups = new List<SkiCup>();

    public SkiSeason()
    {
        SkiCup continentalCup = new SkiCup(SkiCup.SkiCupType.CONTINENTAL_CUP);
        SkiCup worldCup = new SkiCup(SkiCup.SkiCupType.WORLD_CUP);
        SkiCup tournamentCup = new SkiCup(SkiCup.SkiCupType.TOURNAMENT_CUP);
        SkiCup skiFlyingCup = new SkiCup(SkiCup.SkiCupType.SKI_FLYING_CUP);
        SkiCup teamTourCup = new SkiCup(SkiCup.SkiCupType.TEAM_TOUR_CUP);

        myCups.Add(continentalCup);
        myCups.Add(worldCup);
        myCups.Add(tournamentCup);
        myCups.Add(skiFlyingCup);
        myCups.Add(teamTourCup);

        // Must run after all five cups exist, because the links it sets reach across cups.
        createWorldCupUnlockFlow();
    }

    public bool hasCompletedCareer()
    {
        return myHasCompletedCarrerFlag;
    }

    public void setHasCompletedCareer()
    {
        int totalSP;
        int totalCash;
        int currentLevel;
        string userName;

        totalSP = SaveData.Instance().getSP();
        totalCash = SaveData.Instance().getCash();
        currentLevel = (int)SkiCareer.getLevel();
        userName = SaveData.Instance().getProfileUsername();

        // The flag is set before the analytics event is sent.
        myHasCompletedCarrerFlag = true;

        // Sends the gathered SP, cash, level and username as a Unity Analytics custom event.
        Analytics.CustomEvent("Season Completed", new Dictionary<string, object>
        {
            { "User", userName },
            { "Total SP", totalSP },
            { "Total Cash", totalCash },
            { "Level", currentLevel }
        });
    }

    public int GetSeasonCompletePercent()
    {
        int total = 0;
        int numCompleted = 0;
        for (int j = 0; j < myCups.Count; j++)
        {
            total += myCups[j].getNumEvents();
            for (int k = 0; k < myCups[j].getNumEvents(); k++)
            {
                // An event counts as done when its points are above zero, the same test SkiCup
                // uses.
                numCompleted += myCups[j].getEvent(k).myPoints > 0 ? 1 : 0;
            }
        }

        // Also covers a season with no events, so 0/0 is never computed. For example, 10 of 40
        // events gives 0.25, so 25, and 1 of 40 gives 0.025, so 2.
        if(numCompleted == 0)
        {
            return 0;
        }

        float percentCompleted = (float)numCompleted / total;
        return (int)(percentCompleted * 100);
    }

    public bool HaveGoldsInWholeSeason()
    {
        for (int j = 0; j < myCups.Count; j++)
        {
            for (int k = 0; k < myCups[j].getNumEvents(); k++)
            {
                // Any event whose best position is not 1 ends the check with false, including 0,
                // the int default for a position never set. If there are no events at all, the
                // result is true.
                if (myCups[j].getEvent(k).myBestPosition != 1)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public int GetNumPlaces(int aPlace)
    {
        int placeCount = 0;
        for (int j = 0; j < myCups.Count; j++)
        {
            for (int k = 0; k < myCups[j].getNumEvents(); k++)
            {
                // Counts events across all cups whose best position equals aPlace, for example 1
                // to count the events won.
                if (myCups[j].getEvent(k).myBestPosition == aPlace)
                {
                    placeCount++;
                }
            }   
        }

        return placeCount;
    }

    public SkiCup GetCup(SkiCup.SkiCupType aCupType)
    {
        // Indexes by enum value, so this depends on the constructor's Add order. SKI_CUP_INVALID
        // is out of range for the list.
        return myCups[(int)aCupType];
    }

    public bool CheckForCompleteCup()
    {
        // Works on the cup that GameHandler reports as current, not on a cup passed in.
        SkiCup skicup = GameHandler.Instance().GetSkiCup();

        if (skicup == null)
        {
            return false;
        }

        // The notified flag limits this to once per cup, and it is set before the two save calls
        // run.
        if (skicup.haveFinished() && !skicup.hasNotifiedAsComplete())
        {
            skicup.SetNotifiedAsComplete();
            SaveData.Instance().SetTrophyForCup(skicup.getCupType());
            SaveData.Instance().Save();
            SkiCareer.Save();
            CupFinished.SetCupFinished(skicup.getCupType());

            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_CUP_FINISHED);

            // Returns true only when the cup-finished overlay was raised.
            return true;
        }

        return false;
    }

    /// <summary>
    /// Chains the unlocks in this order: world 0→8, then world 8 into tournament 0→3, tournament 3
    /// into ski flying 0, which leads back to world 9→12. From there the chain runs through ski
    /// flying 1→4, team tour 0→4 and world 13→20, where -1 ends it. getEvent indexes the lists
    /// directly, so the world cup needs at least 21 events, the tournament 4, and the ski flying
    /// and team tour cups 5 each.
    /// </summary>
    public void createWorldCupUnlockFlow()
    {
        SkiCup.SkiCupType wordCupType = SkiCup.SkiCupType.WORLD_CUP;

        // Links world cup events 0 to 7 each to the world cup event after it.
        for (int i = 0; i < 8; i++)
        {
            GetCup(wordCupType).getEvent(i).SetNextEventUnlock(wordCupType, i + 1);
        }

        GetCup(wordCupType).getEvent(0).SetNextEventUnlock(wordCupType, 1);

        GetCup(wordCupType).getEvent(1).SetNextEventUnlock(wordCupType, 2);

        GetCup(wordCupType).getEvent(2).SetNextEventUnlock(wordCupType, 3);

        GetCup(wordCupType).getEvent(3).SetNextEventUnlock(wordCupType, 4);

        GetCup(wordCupType).getEvent(4).SetNextEventUnlock(wordCupType, 5);

        GetCup(wordCupType).getEvent(5).SetNextEventUnlock(wordCupType, 6);

        GetCup(wordCupType).getEvent(6).SetNextEventUnlock(wordCupType, 7);

        GetCup(wordCupType).getEvent(7).SetNextEventUnlock(wordCupType, 8);

        // Event 8 hands over to the tournament. CheckToUnlockCups uses this same event's points to
        // open that cup.
        GetCup(wordCupType).getEvent(8).SetNextEventUnlock(SkiCup.SkiCupType.TOURNAMENT_CUP, 0);
        GetCup(SkiCup.SkiCupType.TOURNAMENT_CUP).getEvent(0).SetNextEventUnlock(SkiCup.SkiCupType.TOURNAMENT_CUP, 1);
        GetCup(SkiCup.SkiCupType.TOURNAMENT_CUP).getEvent(1).SetNextEventUnlock(SkiCup.SkiCupType.TOURNAMENT_CUP, 2);
        GetCup(SkiCup.SkiCupType.TOURNAMENT_CUP).getEvent(2).SetNextEventUnlock(SkiCup.SkiCupType.TOURNAMENT_CUP, 3);
        GetCup(SkiCup.SkiCupType.TOURNAMENT_CUP).getEvent(3).SetNextEventUnlock(SkiCup.SkiCupType.SKI_FLYING_CUP, 0);
        // This single ski flying event sends play back to the world cup at event 9.
        GetCup(SkiCup.SkiCupType.SKI_FLYING_CUP).getEvent(0).SetNextEventUnlock(SkiCup.SkiCupType.WORLD_CUP, 9);
        GetCup(wordCupType).getEvent(9).SetNextEventUnlock(wordCupType, 10);
        GetCup(wordCupType).getEvent(10).SetNextEventUnlock(wordCupType, 11);
        GetCup(wordCupType).getEvent(11).SetNextEventUnlock(wordCupType, 12);
        GetCup(wordCupType).getEvent(12).SetNextEventUnlock(SkiCup.SkiCupType.SKI_FLYING_CUP, 1);

        GetCup(SkiCup.SkiCupType.SKI_FLYING_CUP).getEvent(1).SetNextEventUnlock(SkiCup.SkiCupType.SKI_FLYING_CUP, 2);
        GetCup(SkiCup.SkiCupType.SKI_FLYING_CUP).getEvent(2).SetNextEventUnlock(SkiCup.SkiCupType.SKI_FLYING_CUP, 3);
        GetCup(SkiCup.SkiCupType.SKI_FLYING_CUP).getEvent(3).SetNextEventUnlock(SkiCup.SkiCupType.SKI_FLYING_CUP, 4);
        GetCup(SkiCup.SkiCupType.SKI_FLYING_CUP).getEvent(4).SetNextEventUnlock(SkiCup.SkiCupType.TEAM_TOUR_CUP, 0);
        GetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).getEvent(0).SetNextEventUnlock(SkiCup.SkiCupType.TEAM_TOUR_CUP, 1);
        GetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).getEvent(1).SetNextEventUnlock(SkiCup.SkiCupType.TEAM_TOUR_CUP, 2);
        GetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).getEvent(2).SetNextEventUnlock(SkiCup.SkiCupType.TEAM_TOUR_CUP, 3);
        GetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).getEvent(3).SetNextEventUnlock(SkiCup.SkiCupType.TEAM_TOUR_CUP, 4);
        GetCup(SkiCup.SkiCupType.TEAM_TOUR_CUP).getEvent(4).SetNextEventUnlock(SkiCup.SkiCupType.WORLD_CUP, 13);

        GetCup(wordCupType).getEvent(0 + 13).SetNextEventUnlock(wordCupType, 1 + 13);
        GetCup(wordCupType).getEvent(1 + 13).SetNextEventUnlock(wordCupType, 2 + 13);
        GetCup(wordCupType).getEvent(2 + 13).SetNextEventUnlock(wordCupType, 3 + 13);
        GetCup(wordCupType).getEvent(3 + 13).SetNextEventUnlock(wordCupType, 4 + 13);
        GetCup(wordCupType).getEvent(4 + 13).SetNextEventUnlock(wordCupType, 5 + 13);
        GetCup(wordCupType).getEvent(5 + 13).SetNextEventUnlock(wordCupType, 6 + 13);
        GetCup(wordCupType).getEvent(6 + 13).SetNextEventUnlock(wordCupType, 7 + 13);
        // Event 20 gets -1, so it reports no further unlock.
        GetCup(wordCupType).getEvent(7 + 13).SetNextEventUnlock(wordCupType, -1);
    }

    public void CheckToUnlockCups()
    {
        // SKI_CUP_INVALID means nothing was chosen. The else-if chain below picks at most one cup
        // per call, tested in progression order.
        SkiCup.SkiCupType unlockCup = SkiCup.SkiCupType.SKI_CUP_INVALID;

        // Each test also requires the target cup to still be locked, so once that cup is unlocked
        // a later call moves on to the next condition.
        if (myCups[(int)SkiCup.SkiCupType.CONTINENTAL_CUP].haveFinished() && myCups[(int)SkiCup.SkiCupType.WORLD_CUP].isLocked())
        {
            unlockCup = SkiCup.SkiCupType.WORLD_CUP;
        }
        else if (myCups[(int)SkiCup.SkiCupType.WORLD_CUP].getEvent(8).myPoints > 0 && myCups[(int)SkiCup.SkiCupType.TOURNAMENT_CUP].isLocked())
        {
            // The tournament opens when world cup event 8 has points, not when the world cup
            // finishes, which matches the link set in createWorldCupUnlockFlow.
            unlockCup = SkiCup.SkiCupType.TOURNAMENT_CUP;
        }
        else if (myCups[(int)SkiCup.SkiCupType.TOURNAMENT_CUP].haveFinished() && myCups[(int)SkiCup.SkiCupType.SKI_FLYING_CUP].isLocked())
        {
            unlockCup = SkiCup.SkiCupType.SKI_FLYING_CUP;
        }
        else if (myCups[(int)SkiCup.SkiCupType.SKI_FLYING_CUP].haveFinished() && myCups[(int)SkiCup.SkiCupType.TEAM_TOUR_CUP].isLocked())
        {
            unlockCup = SkiCup.SkiCupType.TEAM_TOUR_CUP;
        }

        if (unlockCup != SkiCup.SkiCupType.SKI_CUP_INVALID)
        {
            // Only the cup-level lock changes here. The cup's events keep their own lock state.
            myCups[(int)unlockCup].unlock();

            SkiCareer.Save();
            CupUnlocked.SetCupUnlocked(unlockCup);
            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_CUP_UNLOCKED);
        }
        else if (myCups[(int)SkiCup.SkiCupType.WORLD_CUP].haveFinished() && !SkiCareer.getSeason().hasCompletedCareer())
        {
            // Reached only when no cup was unlocked in this call. Raising the careers-completed
            // count in SaveData changes the competitor range that SkiCup's
            // createCompetitorsBasedOnSeasonsComplete picks for cups built later.
            SkiCareer.getSeason().setHasCompletedCareer();
            SaveData.Instance().increaseNumberOfCareersCompleted();
            UIFEManager.Instance().SetActiveOverlayScreen(UIFEManager.Screen.OVERLAY_CAREER_FINISHED);
        }
    }
}
