/*
 * Plays level music through AudioController, switching between a main track A and a secondary
 * track B for the current MusicInfos. When the other track is playing, the new one starts at that
 * track's position so the switch stays in step. Requests only write the pending settings fields,
 * and _StartMusic reads them when it actually plays, after any power-up music ends. A lock makes
 * requests that arrive during that wait update the settings instead of starting another player.
 * Every public entry point returns at once when audio is disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public class MusicInfos
{
    public string SceneName;
    public string AudioItemA;
    public string AudioItemB;
    public string Ambiance;
    public float Crossfade = 1f;
}

public class MusicsManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so callers see null once this object is gone.
    /// </summary>
    public static MusicsManager Instance;
    public List<MusicInfos> Musics;

    public List<MusicInfos> NewMusics;
    public MusicInfos DefaultMusic;

    /// <summary>
    /// Numbers that are substituted into DefaultMusic track names for scenes missing from
    /// NewMusics.
    /// </summary>
    public List<int> IndexRandomMusic = new List<int> { 1, 3, 5, 6, 7 };

    private MusicInfos m_currentMusic;

    #region SmoothMusic
    private bool m_paused;
    /// <summary>
    /// True while a _StartMusic coroutine is pending.
    /// </summary>
    private bool m_lockPlayMusic;
    private AudioObject m_mainMusic;
    private AudioObject m_secondaryMusic;

    // SetAudio params
    private string m_audioID;
    private float m_volume;
    private float m_delay;
    private float m_currentTime;
    /// <summary>
    /// Pending choice of track; once set, further PlaySecondaryMusic calls return early until
    /// something sets it back to false, as PlayNormalMusic does.
    /// </summary>
    private bool m_playSecondary;
    #endregion

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    public void PlayNormalMusic(string levelName = "", bool restart = false)
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        ResetVolumes();

        MusicInfos infos;
        if (string.IsNullOrEmpty(levelName))
        {
            infos = m_currentMusic;
        }
        else
        {
            infos = GetMusicInfos(levelName);
        }

        if (m_secondaryMusic == null || restart)
        {
            SetAudioSettings(infos.AudioItemA, 1, 0, 0, false);
        }
        else
        {
            // Starting A at B's current time keeps the switch in step; restart forces it to start
            // at 0.
            SetAudioSettings(infos.AudioItemA, 1, 0, m_secondaryMusic.audioTime, false);
        }

        StartMusic();

        // The coroutine runs synchronously until its first yield, so without power-up music
        // m_mainMusic is already set here; while the coroutine waits, this check sees the previous
        // value.
        if (m_mainMusic == null)
            Logger.LogError("can't find music : |" + infos.AudioItemA + "|", LogLevel.Important, "NONE");
    }

    public void PlaySecondaryMusic()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        ResetVolumes();

        if (m_playSecondary)
            return;

        MusicInfos infos = m_currentMusic;

        if (infos == null)
            return;

        float volume = 1;

        if (m_mainMusic != null)
        {
            Logger.Log("play b with volume : " + volume, LogLevel.Normal, Predefine.LOG_FILETER_AUDIO);
            SetAudioSettings(infos.AudioItemB, volume, 0, m_mainMusic.audioTime, true);
        }
        else
        {
            SetAudioSettings(infos.AudioItemB, volume, 0, 0, true);
        }

        StartMusic();

        Logger.Log("PLAY secondary " + m_secondaryMusic, LogLevel.Normal, Predefine.LOG_FILETER_AUDIO);
    }

    private void StartMusic()
    {
        StartMusic(m_audioID, m_volume, m_delay, m_currentTime, m_playSecondary);
    }

    private void StartMusic(string audioID, float volume = 1, float delay = 0, float startTime = 0, bool playSecondary = false)
    {
        SetAudioSettings(audioID, volume, delay, startTime, playSecondary);
        // While a start is pending, only the settings change and the waiting coroutine plays the
        // latest ones; its delay stays the one it began with.
        if (!m_lockPlayMusic)
            StartCoroutine(_StartMusic(delay));
    }

    private IEnumerator _StartMusic(float delay)
    {

        m_lockPlayMusic = true;

        // Special events disable music
        if (PowerUpsManager.PlayingPowerUpMusic > 0)
        {
            // Polls every 0.1 s, then waits two more seconds after the power-up music ends.
            while (PowerUpsManager.PlayingPowerUpMusic > 0)
            {
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(2);

        }

        if (!m_playSecondary)
        {
            // Only one of the two references stays set, and later calls use it to tell which track
            // is playing.
            m_mainMusic = AudioController.PlayMusic(m_audioID, m_volume, delay, m_currentTime);
            m_secondaryMusic = null;
        }
        else
        {
            m_secondaryMusic = AudioController.PlayMusic(m_audioID, m_volume, delay, m_currentTime);
            m_mainMusic = null;
        }

		m_lockPlayMusic = false;
		yield break;
    }

    private void SetAudioSettings(string audioID, float volume, float delay, float startTime, bool playSecondary)
    {
        m_audioID = audioID;
        m_volume = volume;
        m_delay = delay;
        m_currentTime = startTime;
        m_playSecondary = playSecondary;
    }

    public void PauseCurrentMusic()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        MusicInfos infos = m_currentMusic;

        if (infos == null)
            return;

        // Saves the playing track and its position; ResumeCurrentMusic replays from these
        // settings.
        if (m_mainMusic != null)
            SetAudioSettings(infos.AudioItemA, m_volume, 0, m_mainMusic.audioTime, false);
        else if (m_secondaryMusic != null)
            SetAudioSettings(infos.AudioItemB, m_volume, 0, m_secondaryMusic.audioTime, true);

        m_paused = true;
    }

    public void ResumeCurrentMusic()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        if (m_paused)
        {
            StartMusic();
            m_paused = false;
        }
    }

    public void ResetVolumes()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        SetMusicVolume();
        SetFXVolume();

        // The stored player volumes are applied first, then these three categories are set to 0.8.
        AudioController.SetCategoryVolume("musics", 0.8f, 0.1f, true);
        AudioController.SetCategoryVolume("foleys", 0.8f, 0.1f, true);
        AudioController.SetCategoryVolume("misc", 0.8f, 0.1f, true);
    }

    public void SetMusicVolume()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        AudioController.SetCategoryVolume("Musics", PlayerPrefs.GetFloat("MusicVolume", 1), 0.1f, true);
    }

    public void SetFXVolume()
    {
        if (SingletonMonoBehaviour<AudioController>.Instance.DisableAudio)
            return;

        AudioController.SetCategoryVolume("Sounds", PlayerPrefs.GetFloat("FXVolume", 1), 0.1f, true);
    }


    private MusicInfos GetMusicInfos(string levelName)
    {
        MusicInfos back = null;
        for (int i = 0; i < NewMusics.Count; i++)
        {
            back = NewMusics[i];
            if (back.SceneName == levelName)
            {
                // A listed scene becomes the current music for later calls that pass no level
                // name.
                m_currentMusic = back;
                return back;
            }
        }

        MusicInfos result = new MusicInfos();
        result.SceneName = levelName;
        result.Ambiance = DefaultMusic.Ambiance;
        result.Crossfade = DefaultMusic.Crossfade;

        string randStr = IndexRandomMusic[UnityEngine.Random.Range(0, IndexRandomMusic.Count)].ToString();

        // Every capital X is replaced, with the same number for A and B: if AudioItemA is Track_X
        // and the pick is 5, it becomes Track_5. Each call for an unlisted scene picks a number
        // afresh.
        result.AudioItemA = DefaultMusic.AudioItemA.Replace("X", randStr);
        result.AudioItemB = DefaultMusic.AudioItemB.Replace("X", randStr);

        m_currentMusic = result;
        return result;

    }
}
