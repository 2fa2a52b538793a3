/*
 * Links the settings UI to static music preferences that last across scene loads. Start reapplies
 * the stored volume and mute state to the slider and toggles, and the setters update both the live
 * audio and the stored values.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicInfo : MonoBehaviour
{
	private void Start()
	{
		this.SetMusicVolumn(MusicInfo.musicVolumn);
		this.volumnSlider.value = MusicInfo.musicVolumn;
		if (MusicInfo.musicMute)
		{
			this.musicOff.isOn = true;
			return;
		}
		this.musicOn.isOn = true;
	}

	public void SetMusicOn()
	{
		MusicPlayer.MusicOn();
		MusicInfo.musicMute = false;
	}

	public void SetMusicOff()
	{
		MusicPlayer.MusicOff();
		MusicInfo.musicMute = true;
	}

	public void SetMusicVolumn(float volumn)
	{
		// AudioListener.volume scales every sound the game makes, not only the music.
		AudioListener.volume = volumn;
		MusicInfo.musicVolumn = volumn;
	}

	public Toggle musicOn;

	public Toggle musicOff;

	public Slider volumnSlider;

	public static bool musicMute = false;

	public static float musicVolumn = 0.2f;
}
