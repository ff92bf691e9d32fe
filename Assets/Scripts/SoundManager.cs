/*
 * Plays background music, a looping fan sound and one-shot effects through three child
 * AudioSources found in Awake, driven mostly by notifications. When the level named "scene" loads,
 * it subscribes to the in-game sound notifications and starts the music a second later. Loading
 * any other level fades the music out. Stop calls keep their fade-out coroutine so a later start
 * can cancel it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[UnityEngine.AddComponentMenu("Scripts/Controller/Sound Manager")]
public class SoundManager : MonoBehaviour
{
	public AudioClip gameBackgroundMusic;

	public AudioClip fanSoundMusic;

	public AudioClip planeLaunchSoundFX;

	public AudioClip explsionSoundFX;

	public AudioClip pickupSoundFX;

	private AudioSource fanMusic;

	private AudioSource currentbackgroundMusic;

	private AudioSource backgroundMusic;

	private AudioSource soundFX1;

	private System.Collections.IEnumerator backgroundFadeOut;

	private System.Collections.IEnumerator fanFadeOut;

	public float soundVolume;

	public float musicVolume;

	[System.NonSerialized]
	private static SoundManager instance;

	public SoundManager()
	{
		soundVolume = 1;
		musicVolume = 1;
	}

	static SoundManager()
	{
	}

	/// <summary>
	/// Looks the instance up once with FindObjectOfType and caches it, throwing when the scene has
	/// none.
	/// </summary>
	public static SoundManager GetInstance()
	{
		if (!instance)
		{
			instance = (SoundManager)UnityEngine.Object.FindObjectOfType(typeof(SoundManager));
			if (!instance)
			{
				throw new System.ArgumentException("SoundManager does not exist");
			}
		}
		return instance;
	}

	public virtual void Awake()
	{
		// The sources must sit on children named backgroundMusic, soundFX1 and fanMusic, and are
		// looked up before the observers below are registered.
		GameObject child = transform.FindChild("backgroundMusic").gameObject;
		if (child == null)
		{
			throw new System.ArgumentException("backgroundMusic was set incorrectly");
		}
		backgroundMusic = (AudioSource)child.GetComponent(typeof(AudioSource));
		if (backgroundMusic == null)
		{
			throw new System.ArgumentException("backgroundMusic was set incorrectly");
		}
		child = transform.FindChild("soundFX1").gameObject;
		if (child == null)
		{
			throw new System.ArgumentException("soundFX1 was set incorrectly");
		}
		soundFX1 = (AudioSource)child.GetComponent(typeof(AudioSource));
		if (soundFX1 == null)
		{
			throw new System.ArgumentException("soundFX1 was set incorrectly");
		}
		child = transform.FindChild("fanMusic").gameObject;
		if (child == null)
		{
			throw new System.ArgumentException("fanMusic was set incorrectly");
		}
		fanMusic = (AudioSource)child.GetComponent(typeof(AudioSource));
		if (fanMusic == null)
		{
			throw new System.ArgumentException("fanMusic was set incorrectly");
		}
		NotificationCenter.DefaultCenter().AddObserver(this, "StartGameMusic");
		NotificationCenter.DefaultCenter().AddObserver(this, "StopGameMusic");
		NotificationCenter.DefaultCenter().AddObserver(this, "StartFanMusic");
		NotificationCenter.DefaultCenter().AddObserver(this, "StopFanMusic");
	}

	public virtual System.Collections.IEnumerator OnLevelWasLoaded(int level)
	{
		if (Application.loadedLevelName == "scene")
		{
			currentbackgroundMusic = backgroundMusic;
			NotificationCenter.DefaultCenter().AddObserver(this, "PlayerLaunchSound");
			NotificationCenter.DefaultCenter().AddObserver(this, "ExplsionSound");
			NotificationCenter.DefaultCenter().AddObserver(this, "PickupSound");
			NotificationCenter.DefaultCenter().AddObserver(this, "unMuteGameMusic");
			NotificationCenter.DefaultCenter().AddObserver(this, "muteGameMusic");
			// Music starts one second after the level loads, unless the level was left meanwhile.
			yield return new UnityEngine.WaitForSeconds(1);
			if (Application.loadedLevelName == "scene")
			{
				StartGameMusic();
			}
		}
		else
		{
			StopGameMusic();
		}
	}

	public virtual System.Collections.IEnumerator fadeIn(AudioSource source, float fadeTime, float volume)
	{
		if (!(fadeTime > 0))
		{
			fadeTime = 1;
		}
		// The volume rises by 0.1 every 0.1 s until it reaches volume, so a target of 1 takes
		// about ten steps, roughly one second.
		float t = 0;
		while (t < volume)
		{
			t += 0.1f;
			source.volume = t;
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
	}

	public virtual System.Collections.IEnumerator fadeOut(AudioSource source, float fadeTime, float volume)
	{
		// A non-positive fadeTime becomes 1, so the division below always has a positive divisor.
		if (!(fadeTime > 0))
		{
			fadeTime = 1;
		}
		// Volume drops by deltaTime / fadeTime each frame, so from 0.8 with fadeTime 1 it reaches
		// zero after about 0.8 s.
		float t = volume;
		while (t > 0)
		{
			t -= UnityEngine.Time.deltaTime / fadeTime;
			source.volume = t;
			yield return null;
		}
		source.Stop();
		// The starting volume is put back after stopping, so the source is not left at the
		// near-zero value of the last step.
		source.volume = volume;
		source.clip = null;
	}

	public virtual void StartGameMusic()
	{
		// A fade-out still running from StopGameMusic would stop the new music when it ends.
		if (backgroundFadeOut != null)
		{
			StopCoroutine(backgroundFadeOut);
		}
		currentbackgroundMusic = backgroundMusic;
		backgroundMusic.loop = true;
		backgroundMusic.mute = false;
		// Playback starts silent and fadeIn brings it up to musicVolume, taking about musicVolume
		// seconds.
		backgroundMusic.volume = 0;
		backgroundMusic.clip = gameBackgroundMusic;
		backgroundMusic.Play();
		StartCoroutine(fadeIn(backgroundMusic, 3, musicVolume));
	}

	public virtual void muteGameMusic()
	{
		// Mute leaves the volume untouched, so unmuting resumes at the same level.
		if (backgroundMusic)
		{
			backgroundMusic.mute = true;
		}
	}

	public virtual void unMuteGameMusic()
	{
		if (backgroundMusic)
		{
			backgroundMusic.mute = false;
		}
	}

	/// <summary>
	/// Sets the current source up for looping game music at musicVolume but does not call Play.
	/// </summary>
	public virtual void PlayGameMusic()
	{
		currentbackgroundMusic.loop = true;
		currentbackgroundMusic.volume = musicVolume;
		currentbackgroundMusic.clip = gameBackgroundMusic;
	}

	public virtual void StopGameMusic()
	{
		// The enumerator is kept so StartGameMusic can stop this fade if the music restarts before
		// it ends. The fade runs from the source's present volume.
		backgroundFadeOut = fadeOut(backgroundMusic, 1.0f, backgroundMusic.volume);
		StartCoroutine(backgroundFadeOut);
	}

	public virtual void StartFanMusic()
	{
		if (fanFadeOut != null)
		{
			StopCoroutine(fanFadeOut);
		}
		fanMusic.loop = true;
		fanMusic.mute = false;
		fanMusic.volume = 0;
		fanMusic.clip = fanSoundMusic;
		fanMusic.Play();
		StartCoroutine(fadeIn(fanMusic, 3, musicVolume));
	}

	public virtual void StopFanMusic()
	{
		fanFadeOut = fadeOut(fanMusic, 1.0f, fanMusic.volume);
		StartCoroutine(fanFadeOut);
	}

	public virtual void PlayerLaunchSound()
	{
		Debug.Log("sound launch is player");
		// A volume of zero or less plays nothing, so the clip is skipped altogether. The slider's
		// volume is already on soundFX1, so the one-shots play at full scale.
		if (!(soundVolume <= 0))
		{
			soundFX1.PlayOneShot(planeLaunchSoundFX, 1);
		}
	}

	public virtual void ExplsionSound()
	{
		if (!(soundVolume <= 0))
		{
			soundFX1.PlayOneShot(explsionSoundFX, 1);
		}
	}

	public virtual void PickupSound()
	{
		if (!(soundVolume <= 0))
		{
			soundFX1.PlayOneShot(pickupSoundFX, 1);
		}
	}

	public virtual void OnSoundSliderChange(float val)
	{
		Debug.Log("sound 2:" + val);
		// Stored for the zero check in the one-shot methods and also applied to soundFX1 directly.
		soundVolume = val;
		soundFX1.volume = soundVolume;
	}

	public virtual void OnMusicSliderChange(float val)
	{
		Debug.Log("music 2:" + val);
		musicVolume = val;
		// A fadeIn already running keeps stepping towards the volume it was started with.
		backgroundMusic.volume = musicVolume;
	}

	public virtual void Main()
	{
	}
}
