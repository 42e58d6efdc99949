/*
 * Plays background music and short sound effects through copies of one AudioSource prefab, all
 * made once in Awake: a pool of eight for effects and one for music. Other code reaches the live
 * instance through Instance() and picks a clip by enum value. That value indexes both the
 * inspector-filled clip lists and the volume tables, so list order must follow enum order. An
 * effect takes the first idle pooled source and is dropped when none is idle. Every play call
 * reads the saved music or sfx switch, and PauseResume sets a flag that blocks new music until it
 * is cleared.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Each value indexes myMusicClips and MusicVolumes; MUSIC_MAX is a count, not a playable
    /// track.
    /// </summary>
    public enum AudioMusicClips
    {
        MUSIC_FE,
        MUSIC_GAME_1,
        MUSIC_WIN,
        MUSIC_REPLAY_TENSION,
        MUSIC_REPLAY_NORMAL,
        MUSIC_MAX
    };

    /// <summary>
    /// Each value indexes mySfxClips and SfxVolumes; SFX_MAX is a count, not a playable effect.
    /// </summary>
    public enum AudioSfxClips
    {
        SFX_BUTTON_CLICK,
        SFX_CROWD_CHEER,
        SFX_BREETH,
        SFX_TAKE_OFF,
        SFX_START,
        SFX_LAND,
        SFX_CROWD_NEGATIVE,
        SFX_FALL,
        SFX_CROWD,
        SFX_FLASH,
        SFX_HEART_BEAT,
        SFX_MENU_CASH,
        SFX_MENU_CLICK,
        SFX_MENU_CONGRATULATIONS,
        SFX_MENU_COUNT,
        SFX_MENU_EQUIP,
        SFX_MENU_FLOW,
        SFX_MENU_LOCKED,
        SFX_MENU_LVL,
        SFX_MENU_POP,
        SFX_MENU_ROULETTE,
        SFX_MENU_ROULETTE_SEQ,
        SFX_MENU_UNLOCKED,
        SFX_MENU_WHOOSH,
        SFX_SKIING_LOOP,
        SFX_WIND,
        SFX_WIND_STRONG,
        SFX_FLOW,
        SFX_MAX
    };

    //--------------------------------------
    // Public:
    //--------------------------------------

    public AudioSource audiosource_prefab;

    //--------------------------------------
    // Private:
    //--------------------------------------	

    private AudioSource myMusicSource;

    /// <summary>
    /// True between PauseResume(true) and PauseResume(false); while it is set, PlayMusic returns
    /// without touching the music source, but effect calls still play.
    /// </summary>
    private bool myIsMutedForAdverts;

    /// <summary>
    /// Fixed pool filled in Awake. A source's position in this list is the handle that
    /// PlayEffectLooped returns and StopEffectSource takes.
    /// </summary>
    private List<AudioSource> mySfxSources = new List<AudioSource>();
    private static readonly int myNumSfxAudioSauces = 8;

    private static AudioManager s_instance = null;

    /// <summary>
    /// One volume per music enum value, read by PlayMusic with the same index as the clip.
    /// </summary>
    private static readonly float[] MusicVolumes  = { 0.6f, 0.6f, 0.6f, 0.6f, 0.6f };

    private static readonly float[] SfxVolumes    = {1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f,
                                                     1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f,
                                                     1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f, 1.0f};

    public List<AudioClip> mySfxClips = new List<AudioClip>();
    public List<AudioClip> myMusicClips = new List<AudioClip>();
	
    //--------------------------------------
    // MonoBehaviour methods.
    //--------------------------------------

    void Awake()
    {
        // The last instance to wake becomes the one Instance() returns. OnDestroy clears it, so
        // callers then get null.
        s_instance = this;
        //Array sfx Sources
        for (int i=0; i<myNumSfxAudioSauces; i++)
        {
            // Each source is parented under this object, so destroying the manager destroys the
            // pool with it.
            AudioSource newSfxSource = Instantiate(audiosource_prefab, transform);
            mySfxSources.Add(newSfxSource);
        }
        // The music source is made separately and never added to mySfxSources, so the effect
        // searches can never hand it out.
        myMusicSource = Instantiate(audiosource_prefab, transform);

        myIsMutedForAdverts = false;
    }

    void OnDestroy()
    {
        s_instance = null;
    }

    //--------------------------------------
    // Local methods.
    //--------------------------------------

    static public AudioManager Instance()
    { 
        return s_instance;
    }

    public void StopAll()
    {
        StopMusic();
        StopAllSfx();
    }

    public void StartMusic()
    {
        // Plays whatever clip PlayMusic last assigned, including a track PlayMusic set up but did
        // not start because the music switch was off.
        if (myMusicSource)
            myMusicSource.Play();
    }

    public void StopMusic()
    {
        if (myMusicSource.isPlaying)
            myMusicSource.Stop();
    }

    public void PauseResume(bool aShouldPause)
    {
        // The flag is set before pausing, so a PlayMusic call that arrives during the pause is
        // ignored.
        myIsMutedForAdverts = aShouldPause;

        if (aShouldPause)
        {
            myMusicSource.Pause();
            PauseAllSfx();
        }
        else
        {
            myMusicSource.UnPause();
            // Every pooled source is unpaused here, not only the ones PauseAllSfx paused.
            ResumeAllSfx();
        }
    }

    public bool isMutedForAdverts()
    {
        return myIsMutedForAdverts;
    }

    public void StopAllSfx()
    {
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            // Unity's overloaded bool test skips sources destroyed outside this class.
            if (source)
            {
                if (source.isPlaying)
                    source.Stop();
            }
        }
    }

    public void PauseAllSfx()
    {
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                // A paused source reports isPlaying as false, so FindFreeSfxAudioSource may give
                // it to a new effect while the pause lasts.
                if (source.isPlaying)
                    source.Pause();
            }
        }
    }

    public void ResumeAllSfx()
    {
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                source.UnPause();
            }
        }
    }

    //This is double checking if the music is playing so you don't get mutliple voices
    public bool isMusicPlaying()
    {
        if (myMusicSource.isPlaying)
            return true;
        else
            return false;
    }

    public void PlayMusic(AudioMusicClips aIndex, bool aLoop)
    {
        // Checked first, so nothing about the current music changes while paused for adverts.
        if (myIsMutedForAdverts)
            return;

        // There is only one music source, so it is stopped before a new track goes in; this keeps
        // a single music voice.
        if (myMusicSource.isPlaying)
        {
            myMusicSource.Stop();
        }

        myMusicSource.clip = myMusicClips[(int)aIndex];
        myMusicSource.volume = MusicVolumes[(int)aIndex];
        myMusicSource.loop = aLoop;
        // Clip, volume and loop are already set when the switch is off, so a later StartMusic
        // plays this track with these settings.
        if (SaveData.Instance().GetMusicSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            return;
        myMusicSource.Play();
    }

    /// <summary>
    /// Caps simultaneous copies of one effect. With aMaxInstances 2 and two copies at playback
    /// positions 1.5 and 0.3, the source at 0.3 is restarted instead of a third voice being added.
    /// </summary>
    public void PlayEffect(AudioSfxClips aIndex, int aMaxInstances)
    {
        if (SaveData.Instance().GetSfxSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            return;

        //Is played enough?
        if (FindNumPlayingEffects(aIndex) >= aMaxInstances)
        {
            //try to find the instance nearest in time and replace it
            int index = FindEffectNearestInTime(aIndex);
            // The index is -1 only when no source plays this clip. With aMaxInstances of 0 or less
            // and no copy playing, that happens and nothing plays.
            if (index >= 0)
            {
                AudioSource source = mySfxSources[index];
                if (source)
                {
                    source.clip = mySfxClips[(int)aIndex];
                    source.volume = GetSfxVolume(aIndex);
                    // Play restarts the reused source from the beginning. Its loop setting is left
                    // as it was.
                    source.Play();
                }
            }
        }
        else//just play it
            PlayEffect(aIndex);


    }

    /// <summary>
    /// Spaces out repeats of one effect. With a 0.2 minimum, a copy at position 0.15 blocks the
    /// call, while one at 0.25 lets a new copy start in a free source.
    /// </summary>
    public void PlayEffect(AudioSfxClips aIndex, float aMinimumTimeSinceLastEffect)
    {
        if (SaveData.Instance().GetSfxSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            return;

        //Is played enough?
        if (FindNumPlayingEffects(aIndex) > 0)
        {
            // The smallest playback position among the playing copies measures how long ago the
            // latest copy started.
            if (FindNearestInTimePlayingEffect(aIndex) > aMinimumTimeSinceLastEffect)
                PlayEffect(aIndex);
        }
        else//just play it
            PlayEffect(aIndex);

    }

    public void StopEffectSource(int aSourceIndex)
    {
        // -1 is what PlayEffectLooped returns when nothing started, so it is accepted here as
        // nothing to stop.
        if (aSourceIndex == -1)
            return;
        AudioSource source = mySfxSources[aSourceIndex];
        if (source.isPlaying)
            source.Stop();
    }

    /// <summary>
    /// Plays once in the first idle source; when all eight are busy, the call is silently dropped.
    /// </summary>
    public void PlayEffect(AudioSfxClips aIndex)
    {
        if (SaveData.Instance().GetSfxSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            return;

        AudioClip clip = mySfxClips[(int)aIndex];
        AudioSource source = FindFreeSfxAudioSource();
        if (source)
        {
            source.clip = clip;
            // Loop is reset because a pooled source may last have carried a looped effect.
            source.loop = false;
            source.volume = GetSfxVolume(aIndex);
            source.Play();
        }
    }

    /// <summary>
    /// Returns the pool index the caller must later pass to StopEffectSource to end the loop. It
    /// returns -1 when effects are switched off.
    /// </summary>
    public int PlayEffectLooped(AudioSfxClips aIndex)
    {
        if (SaveData.Instance().GetSfxSwitch() == Settings.SettingsSwitchState.SWITCH_OFF)
            return -1;

        AudioClip clip = mySfxClips[(int)aIndex];
        AudioSource source = FindFreeSfxAudioSource();
        if (source)
        {
            source.clip = clip;
            source.loop = true;
            source.volume = GetSfxVolume(aIndex);
            source.Play();
        }

        // With no free source, source is null and finds no match in the pool, which gives -1.
        return mySfxSources.IndexOf(source);
    }

    /// <summary>
    /// Scans in pool order, so the lowest idle index wins; returns null when every source is
    /// playing.
    /// </summary>
    private AudioSource FindFreeSfxAudioSource()
    {
        for (int i = 0; i < mySfxSources.Count; ++i)
            if (!mySfxSources[i].isPlaying)
            {
                return mySfxSources[i];
            }

        return null;
    }

    /// <summary>
    /// Matches by clip reference, so enum values that share one clip are counted together.
    /// </summary>
    public int FindNumPlayingEffects(AudioSfxClips aIndex)
    {
        int count = 0;
        AudioClip clip = mySfxClips[(int)aIndex];
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                if (source.isPlaying && source.clip == clip)
                    ++count;
            }
        }

        return count;
    }

    public int FindEffectPlaying(AudioSfxClips aIndex)
    {
        AudioClip clip = mySfxClips[(int)aIndex];
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                if (source.isPlaying && source.clip == clip)
                    return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the pool index of the copy furthest into playback, or -1 if none plays. Because the
    /// bound starts at 0, a copy at position exactly 0 is never picked.
    /// </summary>
    public int FindEffectFuthestInTime(AudioSfxClips aIndex)
    {
        AudioClip clip = mySfxClips[(int)aIndex];
        int foundIndex = -1;
        float biggestTime = 0.0f;
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                if (source.isPlaying && source.clip == clip)
                    if (source.time > biggestTime)
                    {
                        biggestTime = source.time;
                        foundIndex = i;
                    }
            }
        }

        return foundIndex;
    }

    /// <summary>
    /// Returns the pool index of the copy with the smallest playback position, which is the latest
    /// started, or -1 if none plays.
    /// </summary>
    public int FindEffectNearestInTime(AudioSfxClips aIndex)
    {
        AudioClip clip = mySfxClips[(int)aIndex];
        int foundIndex = -1;
        // Starting bound; a copy more than 100000 seconds in can never be chosen.
        float smallestTime = 100000.0f;
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                if (source.isPlaying && source.clip == clip)
                    if (source.time < smallestTime)
                    {
                        smallestTime = source.time;
                        foundIndex = i;
                    }
            }
        }

        return foundIndex;
    }

    /// <summary>
    /// Same scan as above, but returns the position itself. With nothing playing it returns 100000,
    /// which any minimum gap passes.
    /// </summary>
    public float FindNearestInTimePlayingEffect(AudioSfxClips aIndex)
    {
        AudioClip clip = mySfxClips[(int)aIndex];
        int foundIndex = -1;
        float smallestTime = 100000.0f;
        for (int i = 0; i < mySfxSources.Count; ++i)
        {
            AudioSource source = mySfxSources[i];
            if (source)
            {
                if (source.isPlaying && source.clip == clip)
                    if (source.time < smallestTime)
                    {
                        smallestTime = source.time;
                        foundIndex = i;
                    }
            }
        }
        return smallestTime;
    }

    /// <summary>
    /// The enum value indexes the volume table directly.
    /// </summary>
    private float GetSfxVolume(AudioSfxClips aIndex)
    {
        return SfxVolumes[(int)aIndex];
    }
}
