/*
 * When a scene starts, this hands that scene's clip to the shared music player.
 */
using UnityEngine;

public class ChangeMusic : MonoBehaviour
{
	public AudioClip sceneMusic;

	private void Start()
	{
		MusicPlayer.ChangeMusic(this.sceneMusic);
	}
}
