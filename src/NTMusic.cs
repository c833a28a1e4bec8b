/*
 * Runs one looping 2D music track that stays alive across scene loads. When a new copy wakes, it
 * is destroyed if it matches the current track and local volume; otherwise it replaces the old one
 * and starts playing. The source volume is always the stored music preference times this object's
 * local volume.
 */
using UnityEngine;

[RequireComponent (typeof (AudioSource))]
public class NTMusic : MonoBehaviour
{
	#region Public properties

	public float localVolume
	{
		set
		{
			_localVolume = value;
			// Local volume scales the shared preference: a preference of 0.5 and a local volume of
			// 0.8 give a source volume of 0.4.
			audio.volume = volume * _localVolume;
		}
		
		get
		{
			return _localVolume;
		}
	}
	
	#endregion
	
	#region Private fields

	private AudioSource _audio;
	/// <summary>
	/// This flag is static, so it describes whichever copy is current and is shared by all of them.
	/// </summary>
	private static bool _playing;
	private static NTMusic _instance;
	[SerializeField] private float _localVolume = 1;

	#endregion
	
	#region Public shorthands
	
	new public AudioSource audio
	{
		get
		{
			if (_audio == null) _audio = GetComponent<AudioSource>();
			return _audio;
		}
	}

	public static bool playing
	{
		get
		{
			return _playing;
		}
	}

	public static NTMusic instance
	{
		get
		{
			return _instance;
		}
	}

	public static float volume
	{
		get
		{
			// The value is read from PlayerPrefs on every access. It is 0.5 when nothing has been
			// saved.
			return PlayerPrefs.GetFloat("music_volume", 0.5F);
		}
		
		set
		{
			var v = Mathf.Clamp01(value);
			PlayerPrefs.SetFloat("music_volume", v);
			_instance.audio.volume = v * _instance.localVolume;
		}
	}

	#endregion
	
	#region MonoBehaviour
	
	private void Awake()
	{			
		audio.playOnAwake = false;
		audio.loop = true;
		audio.spatialBlend = 0;
		
		audio.volume = volume * localVolume;

		if (_instance == null)
		{
			_instance = this;
			DontDestroyOnLoad(gameObject);
			Play();
		}
		else if (_instance.audio.clip == audio.clip && _instance.localVolume == localVolume)
		{
			Destroy(gameObject);
		}
		else
		{
			// This clears the shared flag so that the Play call below restarts the clip rather
			// than unpausing it.
			Stop();
			Destroy(_instance.gameObject);

			_instance = this;
			DontDestroyOnLoad(gameObject);
			Play();
		}
	}
	
	#endregion

	public void Play()
	{
		// When the flag is set but the source is silent, the music counts as paused and resumes
		// from the same position.
		if (_playing && !audio.isPlaying)
		{
			audio.volume = volume * localVolume;
			audio.UnPause();
		}
		else
		{			
			_playing = true;
			audio.volume = volume * localVolume;
			audio.Play();
		}
	}
	
	public void Pause()
	{
		audio.Pause();
	}
	
	public void UnPause()
	{
		audio.volume = volume * localVolume;
		audio.UnPause();
	}
	
	public void Stop()
	{
		audio.Stop();
		_playing = false;
	}

	public void SetAudioClip(AudioClip clip)
	{
		// The clip is restarted only when music is flagged as playing.
		if (playing) audio.Stop();
		
		audio.clip = clip;
		
		if (playing) audio.Play();
	}
}
