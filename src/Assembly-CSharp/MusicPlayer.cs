/*
 * Keeps one music source alive across scenes. The first instance to wake survives scene loads and
 * publishes its AudioSource as music. Any later copy destroys its own GameObject. Static helpers
 * start and stop playback or swap the clip.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
	public static MusicPlayer GetInstance()
	{
		return MusicPlayer.instance;
	}

	private void Awake()
	{
		if (MusicPlayer.instance != null && MusicPlayer.instance != this)
		{
			// The duplicate returns before touching music, so the surviving AudioSource stays in
			// place.
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		MusicPlayer.instance = this;
		MusicPlayer.music = base.GetComponent<AudioSource>();
		UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
	}

	public static void MusicOn()
	{
		if (!MusicPlayer.music.isPlaying)
		{
			MusicPlayer.music.Play();
		}
	}

	public static void MusicOff()
	{
		if (MusicPlayer.music.isPlaying)
		{
			MusicPlayer.music.Stop();
		}
	}

	public static void ChangeMusic(AudioClip newClip)
	{
		// If the clip is the same, nothing happens, so a scene with the current track keeps
		// playing without restarting. A new clip starts only when not muted.
		if (newClip != MusicPlayer.music.clip)
		{
			MusicPlayer.music.clip = newClip;
			if (!MusicInfo.musicMute)
			{
				MusicPlayer.music.Play();
			}
		}
	}

	private static MusicPlayer instance;

	public static AudioSource music;
}
