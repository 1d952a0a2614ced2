/*
 * Builds one AudioSource per sound effect on this GameObject when it starts and publishes each
 * through a static field, so other scripts can play a sound without a reference to this component.
 * Callers must wait until Start has run, and a second instance would overwrite the shared fields
 * with its own sources.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour 
{
	public  AudioClip foulAudioClip;
	public  AudioClip buttonAudioClip;
	public  AudioClip coinbPockettedAudioClip;
	public  AudioClip striker_border_AudioClip;
	public  AudioClip striker_coin_AudioClip;
	public  AudioClip coin_coin_AudioClip;
	public  AudioClip coin_borderAudioClip;
	public static AudioSource striker_border_AudioSource;
	public static AudioSource striker_coin_AudioSource;
	public static AudioSource coin_coin_AudioSource;
	public static AudioSource coin_border_AudioSource;

	public static AudioSource foulAudioSource;
	public static AudioSource buttonAudioSource;
	public static AudioSource coinPockettedAudioSource;

	/// <summary>
	/// Each call adds a separate AudioSource component, so different effects can play at the same
	/// time.
	/// </summary>
	private AudioSource AddAudio(AudioClip clip, bool playOnAwake, bool loop, float volume)
	{
		AudioSource sound = gameObject.AddComponent<AudioSource>();
		sound.clip = clip;
		sound.playOnAwake = playOnAwake;
		sound.loop = loop;
		sound.volume = volume;
		return sound;
	}
	
	void Start () 
	{
		// Volumes lie between 0 and 1. Foul (0.6) and pocketed (0.7) are quieter than the others,
		// which play at full volume.
		foulAudioSource = AddAudio(foulAudioClip,false,false,0.6f);
		buttonAudioSource = AddAudio(buttonAudioClip,false,false,1.0f);
		coinPockettedAudioSource = AddAudio(coinbPockettedAudioClip,false,false,0.7f);
		striker_border_AudioSource = AddAudio(striker_border_AudioClip,false,false,1.0f);
		striker_coin_AudioSource = AddAudio(striker_coin_AudioClip,false,false,1.0f);
		coin_coin_AudioSource = AddAudio(coin_coin_AudioClip,false,false,1.0f);
		coin_border_AudioSource = AddAudio(coin_borderAudioClip,false,false,1.0f);
	}

	void Update () 
	{
	}
}
