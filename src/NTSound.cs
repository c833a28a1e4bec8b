/*
 * Wraps an AudioSource and registers it by GameObject name in a static table that all instances
 * share, so other code can fetch a sound with GetSound and then play, loop or stop it. Each
 * source's volume is the saved global volume times its own localVolume, and changing either one
 * updates the source. The static helpers pause, resume or stop the looping sources in the table.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class NTSound : MonoBehaviour
{
	[SerializeField]float		_localVolume		= 1;

	public float				localVolume			
	{
		get
		{
			return _localVolume;
		}
		set
		{
			// Takes effect at once: 0.5 with a global volume of 0.8 sets the source to 0.4.
			_localVolume	= value;
			audio.volume	= volume * _localVolume;
		}
	}

	AudioSource					_audio;
	public AudioSource			audio
	{
		get
		{
			if (_audio == null)
			{
				_audio = GetComponent< AudioSource >();
			}

			return _audio;
		}
	}

	/// <summary>
	/// Filled in Awake and emptied entry by entry in OnDestroy; it stays null until the first
	/// NTSound wakes.
	/// </summary>
	static Dictionary< string, NTSound >	dictionary;
	public static NTSound GetSound( string name )
	{
		if ( !dictionary.ContainsKey( name ) )
		{
			Debug.LogError( "NTSound " + name + " not found in scene!" );
			return null;
		}
		
		return dictionary[ name ];
	}

	public static float volume
	{
		get
		{
			return PlayerPrefs.GetFloat( "sound_volume", 1 );
		}
		set
		{
			// Clamped before saving, so 1.5 is stored as 1. Only registered sounds get the new
			// volume; sounds that wake later read the saved one.
			float newValue	= Mathf.Clamp01( value );
			PlayerPrefs.SetFloat( "sound_volume", newValue );
			if ( dictionary != null )
			{
				foreach ( KeyValuePair< string, NTSound > keyValue in dictionary )
				{
					keyValue.Value.audio.volume	= newValue * keyValue.Value.localVolume;
				}
			}
		}
	}

	void Awake()
	{
		if (dictionary == null)
		{
			dictionary = new Dictionary< string, NTSound>();
		}

		// On a duplicate name the first instance keeps the entry, and later ones can't be reached
		// by name.
		if (!dictionary.ContainsKey(gameObject.name))
		{
			dictionary.Add(gameObject.name, this);
		}

		audio.playOnAwake			= false;
		// A spatialBlend of 0 makes the sound 2D, so distance to the listener does not change it.
		audio.spatialBlend			= 0;

		audio.volume				= volume * localVolume;
	}

	public void PlayOneShot()
	{
		audio.loop					= false;
		audio.PlayOneShot(audio.clip);
	}

	public void PlayLoop()
	{
		audio.loop					= true;
		audio.Play();
	}

	public void Stop()
	{
		audio.Stop();
	}

	public bool IsPlaying()
	{
		return audio.isPlaying;
	}

	void OnDestroy()
	{
		NTSound registered;
		// Removes the entry only when it belongs to this instance, so destroying a same-named
		// duplicate leaves the registered one in place.
		if ( dictionary.TryGetValue( gameObject.name, out registered ) && registered == this )
		{
			dictionary.Remove( gameObject.name );
		}
	}

	public static void PauseAllLoops()
	{
		if ( dictionary != null )
		{
			foreach ( KeyValuePair< string, NTSound > keyValue in dictionary )
			{
				if ( keyValue.Value.audio.isPlaying && keyValue.Value.audio.loop )
				{
					keyValue.Value.audio.Pause();
				}
			}
		}
	}

	public static void UnpauseAllLoops()
	{
		if ( dictionary != null )
		{
			foreach ( KeyValuePair< string, NTSound > keyValue in dictionary )
			{
				// UnPause is called on every looping source, whether or not it was paused.
				if ( keyValue.Value.audio.loop )
				{
					keyValue.Value.audio.UnPause();
				}
			}
		}
	}

	public static void StopAllLoops()
	{
		if ( dictionary != null )
		{
			foreach ( KeyValuePair< string, NTSound > keyValue in dictionary )
			{
				if ( keyValue.Value.audio.isPlaying && keyValue.Value.audio.loop )
				{
					keyValue.Value.Stop();
				}
			}
		}
	}
}
