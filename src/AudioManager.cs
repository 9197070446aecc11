/*
 * Keeps one global audio manager. It plays a looping background clip on the main camera's
 * AudioSource and one-shot effects on this object's AudioSource. Each frame it mutes or unmutes
 * them from the PlayerPrefs keys "music" and "sound". Get returns whichever instance was enabled
 * last.
 */
using UnityEngine;

[System.Serializable]
public class AudioFiles
{
	public AudioClip m_MainMenuBG;
    public AudioClip m_ButtonClick;
}

public enum AudioPlayType{

	eAPT_Background
    ,eAPT_ButtonClick,
}

public class AudioManager : MonoBehaviour {
	
	private static AudioManager Instance;
	
	public AudioFiles m_AudioFiles;  
		
	private AudioSource m_BGAudioSource;   
	
	private AudioSource m_BuiltInAudioSource;  
	
	public static AudioManager Get()
	{		
		return Instance;
	}
	
    void OnEnable()
    {
		Instance = this;
		// The main camera gets an AudioSource if it lacks one, so the background source is always
		// found; Camera.main must exist here.
		if( Camera.main.gameObject.GetComponent< AudioSource >() == null )
		{
			Camera.main.gameObject.AddComponent< AudioSource >();
		}
		m_BGAudioSource = Camera.main.gameObject.GetComponent< AudioSource >();
		m_BGAudioSource.Stop();
		
		
		// No AudioSource is added here, so this game object must already carry one.
		m_BuiltInAudioSource = this.gameObject.GetComponent< AudioSource >();
		m_BuiltInAudioSource.Stop();

		
        // Background playback starts before the volumes are set to 1; the next Update then applies
        // the stored mute settings.
        Get().PlayAudio(AudioPlayType.eAPT_Background);

	
		m_BGAudioSource.volume = 1f;
		m_BuiltInAudioSource.volume = 1f;
	}
	
	
	// Update is called once per frame
	

	#region ON/OFF MUSIC AND SOUNDS
	void Update () {
		
		// A missing key counts as 1, so music and sound are on by default. Volume is written only
		// when it differs from the wanted value.
		if(PlayerPrefs.GetInt("music",1) == 0)
		{
			if(m_BGAudioSource.volume != 0f)
				m_BGAudioSource.volume = 0f;
		}
		else if(m_BGAudioSource.volume != 1f)
				m_BGAudioSource.volume = 1f;
		
		if(PlayerPrefs.GetInt("sound",1) == 0)
		{
			if(m_BuiltInAudioSource.volume != 0f)
				m_BuiltInAudioSource.volume = 0f;
		}
		else if(m_BuiltInAudioSource.volume != 1f)
				m_BuiltInAudioSource.volume = 1f;
	}
	#endregion
	
	/// <summary>
	/// Background replaces the camera source's clip and loops it; ButtonClick uses PlayOneShot, so
	/// clicks can overlap.
	/// </summary>
	public void PlayAudio(AudioPlayType audioPlayType){

    
	switch(audioPlayType)
	{
	case AudioPlayType.eAPT_Background:
	
		m_BGAudioSource.clip = m_AudioFiles.m_MainMenuBG;
		m_BGAudioSource.loop = true;
		m_BGAudioSource.Play();
	
		break;
        case AudioPlayType.eAPT_ButtonClick:
		m_BuiltInAudioSource.PlayOneShot(m_AudioFiles.m_ButtonClick);
		break;
	default:
		break;
	}
}
}
