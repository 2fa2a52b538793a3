/*
 * Handles scene navigation and ads. Start initialises ads. A skippable video stops the music, and
 * when the ad ends it loads the next level and restarts the music. A rewarded video that finishes
 * grants one extra life and reloads the current scene. soundPlaying records whether the ad flow
 * stopped the music, so only that flow restarts it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelComplete : MonoBehaviour
{
	private void Start()
	{
		Advertisement.Initialize(this.gameId, this.testMode);
	}

	public void LoadNextLevel()
	{
		// Loads the next scene in build order: from build index 2 it loads index 3.
		SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
	}

	public void LoadSceneName()
	{
		SceneManager.LoadScene(this.sceneName);
	}

	public void SameLevel()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	public void WatchSkippableVideo()
	{
		if (Advertisement.IsReady())
		{
			if (MusicPlayer.music.isPlaying)
			{
				MusicPlayer.music.Stop();
				// False here marks that the music was stopped for the ad, so a result handler
				// restarts it.
				this.soundPlaying = false;
			}
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = this.HandleSResult;
			Advertisement.Show("video", showOptions);
		}
	}

	private void HandleSResult(ShowResult sResult)
	{
		// Failed, finished and skipped results all lead to the next level, so even an ad that
		// fails to show advances.
		if (sResult == ShowResult.Failed || sResult == ShowResult.Finished || sResult == ShowResult.Skipped)
		{
			// The condition reduces to timeScale > 0, so while paused at 0 the scene stays put,
			// though the music still resumes.
			if (Time.timeScale == 1f || Time.timeScale > 0f)
			{
				this.LoadNextLevel();
			}
			if (!this.soundPlaying)
			{
				MusicPlayer.music.Play();
				this.soundPlaying = true;
			}
		}
	}

	public void WatchRewardedVideo()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			if (MusicPlayer.music.isPlaying)
			{
				MusicPlayer.music.Stop();
				this.soundPlaying = false;
			}
			ShowOptions showOptions = new ShowOptions();
			showOptions.resultCallback = this.HandleShowResult;
			Advertisement.Show("rewardedVideo", showOptions);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			return;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			return;
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			// life is static, so the extra life survives the scene reload below.
			PlayerCollision.life++;
			this.lifeText.text = "x " + PlayerCollision.life.ToString();
			if (!this.soundPlaying)
			{
				MusicPlayer.music.Play();
				this.soundPlaying = true;
			}
			SceneManager.LoadScene(SceneManager.GetActiveScene().name);
			return;
		default:
			return;
		}
	}

	public string sceneName;

	public Text lifeText;

	private bool testMode;

	private string gameId = "YOUR_GAME_ID";

	private bool soundPlaying = true;
}
