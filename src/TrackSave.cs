/*
 * Keeps each track's hill record, personal best and lock state in a static list in the same order
 * as TrackData's tracks, and stores the list as JSON in a file under the persistent data path.
 * Load reads that file, or builds defaults from the track definitions through CreateNew when the
 * file is missing or unreadable. Setters change entries and mark a save as pending, and Save
 * writes the file only while one is pending. The record and personal-best checks also report
 * achievements, leaderboard scores and stats.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;





/// <summary>
/// Holds one track's saved values. Its public fields are what JsonUtility writes.
/// </summary>
[Serializable()]
public class TrackSave
{
    public float myHillRecord;
    public float myPersonalBest;
    public bool myIsLocked;


    public TrackSave(float aHillRecord, float aPersonalBest, bool aIsLockedFlag)
    {
        myHillRecord = aHillRecord;
        myPersonalBest = aPersonalBest;
        myIsLocked = aIsLockedFlag;
    }
}

/// <summary>
/// Wraps the list because JsonUtility serializes an object at the top level rather than a bare
/// list.
/// </summary>
[Serializable()]
public class TrackSaveList
{
    public List<TrackSave> items;

    public TrackSaveList(List<TrackSave> aItems)
    {
        items = aItems;
    }
}

public static class TrackSaveData
{
    public static List<TrackSave> data = new List<TrackSave>();
    /// <summary>
    /// Set by every change to an entry and cleared after the file is written. Save does nothing
    /// while it is false.
    /// </summary>
    private static bool s_needsSave = false;

    public static void Save()
    {

        if (!s_needsSave)
        {
            return;
        }
        string json = JsonUtility.ToJson(new TrackSaveList(data));
        File.WriteAllText(Application.persistentDataPath + "/savedTrackData.gd", json);
        s_needsSave = false;

    }
    public static void Load()
    {



        // Reading the file needs TrackData.Instance to be set, both here and in CreateNew, because
        // the track defaults come from its tracks.
        if (File.Exists(Application.persistentDataPath + "/savedTrackData.gd"))
        {
            TrackSaveList loaded = null;
            try
            {
                loaded = JsonUtility.FromJson<TrackSaveList>(File.ReadAllText(Application.persistentDataPath + "/savedTrackData.gd"));
            }
            catch (ArgumentException)
            {
                loaded = null;
            }

            // An unreadable or empty file falls back to the defaults. Tracks added since the file
            // was written get their defaults.
            if (loaded != null && loaded.items != null)
            {
                data = loaded.items;
                Track[] tracks = TrackData.Instance().GetTracks();
                // Entries beyond the saved count take the track's defaults. For example, a file
                // with 3 entries and 5 tracks appends entries for tracks 3 and 4.
                for (int i = data.Count; i < tracks.Length; i++)
                {
                    data.Add(new TrackSave(tracks[i].hillRecord, tracks[i].personalBest, tracks[i].locked));
                }
            }
            else
            {
                CreateNew();
            }
            
        }
        else
        {
            CreateNew();
        }
    }

    public static void CreateNew()
    {
        // Rebuilds the whole list from each track's default hill record, personal best and lock
        // flag.
        data.Clear();
        Track[] tracks = TrackData.Instance().GetTracks();

        for ( int i = 0; i < tracks.Length; i++)
        {
            data.Add(new TrackSave(tracks[i].hillRecord, tracks[i].personalBest, tracks[i].locked));
        }

        // Clearing and rebuilding the list does not set the pending flag, so this call writes only
        // if a change was already pending.
        Save();
       
    }

    public static bool isTrackLocked( int aTrackIndex)
    {
        return data[aTrackIndex].myIsLocked;
    }

    public static void unlockTrack(int aTrackIndex)
    {
        
        data[aTrackIndex].myIsLocked = false;
        s_needsSave = true;
        
    }

    public static float GetHillRecord(int aTrackIndex)
    {
        return data[aTrackIndex].myHillRecord;
    }
	
	public static void CheckAndSetHillRecord(int aTrackIndex, float aNewRecord)
	{
		// Only a strictly greater distance counts, so an equal distance neither reports the
		// achievement nor updates the stats.
		if(aNewRecord > GetHillRecord(aTrackIndex) )
		{
            SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementNewRecord);
            data[aTrackIndex].myHillRecord = aNewRecord;
            s_needsSave = true;
            // record was succesfully done , update the personal stats
            SaveData.Instance().StatsIncreaseHillRecords();
        }
	}

    public static void CheckBeatAllHillRecords()
    {
        for(int i = 0; i < TrackData.Instance().myTracks.Length; i++)
        {
            // The legend achievement needs every saved record to beat the track's default record.
            if(data[i].myHillRecord <= TrackData.Instance().myTracks[i].hillRecord)
            {
                return;
            }
        }

        SkiSocial.Instance().ReportAchievementComplete(SkiSocial.kAchievementLegend);
    }


    public static float GetPersonalBest(int aTrackIndex)
    {
        return data[aTrackIndex].myPersonalBest;
    }

    public static void CheckAndSetPersonalBest(int aTrackIndex, float aNewRecord)
    {
        if (aNewRecord > GetPersonalBest(aTrackIndex))
        {
            data[aTrackIndex].myPersonalBest = aNewRecord;
            s_needsSave = true;

            // The score goes to the leaderboard of TrackData's current track, which is looked up
            // separately from aTrackIndex.
            SkiSocial.Instance().ReportLeaderboardScore(aNewRecord, TrackData.Instance().GetTrackLeaderboard());

            // if this is a quick play event, set the challenge for the Hud
            if(GameHandler.Instance().GetSkiCup() == null && SkiSocial.Instance().isOnline() )
            {
                 Hud.Instance().SetChallenge(SkiSocial.Instance().getOnlineUsername(), aNewRecord );
            }           
        }
    }
}
