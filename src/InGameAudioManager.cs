/*
 * Plays clips through an AudioSource on any given object and records every source it used, so they
 * can be paused, resumed or stopped as a group. One lazily created instance holds a state that
 * gates each call: playing works only in Playing, pause only from Playing, resume from Paused or
 * Stopped, and stop from Playing or Stopped. Each group loop also removes destroyed sources from
 * the list, and pause and stop drop sources that aren't playing.
 */
using UnityEngine;
using System.Collections.Generic;

public class InGameAudioManager
{

    static InGameAudioManager m_Instance;
    AudioState m_CurrentAudioState;
    List<AudioSource> m_UsedSources;
    private InGameAudioManager() 
    {
        m_CurrentAudioState = AudioState.eAS_Playing;
        m_UsedSources = new List<AudioSource>();
    }
    /// <summary>
    /// The first call creates the instance; every later call returns that same one.
    /// </summary>
    public static InGameAudioManager Get()
    {
        if (m_Instance == null)
        {
            m_Instance = new InGameAudioManager();
        }
        return m_Instance;
    }

    public AudioState CurrentAudioState
    {
        get { return m_CurrentAudioState; }
    }

	public void PlayAudioOnGameObject(GameObject gameObject, AudioClip clip, bool loop = false)
    {
        // While paused or stopped, a new sound is dropped, not queued for later.
        if (m_CurrentAudioState != AudioState.eAS_Playing) { return; }
		
		AudioSource sourceObject;
		
		if(gameObject.GetComponent<AudioSource>() == null)
		{
			sourceObject = gameObject.AddComponent<AudioSource>();
		}
		else
		{
			sourceObject = gameObject.GetComponent<AudioSource>();
		}

        // The Contains check lists a source once, even when many clips are played on the same
        // object.
        if (!m_UsedSources.Contains(sourceObject))
        {
            m_UsedSources.Add(sourceObject);
        }
		
		sourceObject.loop = loop;
		sourceObject.clip = clip;
		sourceObject.Play();
	}
	
	public void PauseAllSFX()
	{
        if (m_CurrentAudioState == AudioState.eAS_Playing)
        {
            m_CurrentAudioState = AudioState.eAS_Paused;
            for (int index = 0; index < m_UsedSources.Count; index++)
            {
                AudioSource source = m_UsedSources[index];
                // A source that has already finished is removed here, so a later resume won't
                // replay it.
                if (source != null && source.isPlaying)
				{
					source.Pause();
				}
				else
				{
					// Decrementing index after RemoveAt makes the loop check the element that slid
					// into this slot.
					m_UsedSources.RemoveAt(index);
					index--;
				}
			}
        }
	}
	
	public void ResumeAllSFX()
	{
        if (m_CurrentAudioState == AudioState.eAS_Paused || m_CurrentAudioState == AudioState.eAS_Stopped)
        {
            m_CurrentAudioState = AudioState.eAS_Playing;
            for (int index = 0; index < m_UsedSources.Count; index++)
            {
                AudioSource source = m_UsedSources[index];
                if (source != null)
                {
                    // After a pause this continues the clip; after a stop it starts the clip from
                    // the beginning.
                    source.Play();
                }
                else
                {
                    m_UsedSources.RemoveAt(index);
                    index--;
                }
            }
        }
	}
	
	public void StopAllSFX()
	{
        if (m_CurrentAudioState == AudioState.eAS_Playing || m_CurrentAudioState == AudioState.eAS_Stopped)
        {
            bool wasPlaying = m_CurrentAudioState == AudioState.eAS_Playing;
            m_CurrentAudioState = AudioState.eAS_Stopped;
            for (int index = 0; index < m_UsedSources.Count; index++)
            {
                AudioSource source = m_UsedSources[index];
                // When stop runs again while already stopped, wasPlaying is false, so every live
                // source is stopped and kept; from Playing, only sources still playing are kept.
                if (source != null && (source.isPlaying || !wasPlaying))
                {
                    source.Stop();
                }
                else
                {
                    m_UsedSources.RemoveAt(index);
                    index--;
                }
            }
        }
	}
	
}
