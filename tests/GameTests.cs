/*
 * Tests the game's components by driving the example Level through the stub engine. xUnit builds a
 * new instance per test, so the constructor resets every static that the engine and components
 * share, then loads scene 0 and runs one frame. Helpers create tagged objects, deliver collisions
 * and touches through SendMessage and Input, and read results through Level's static references.
 * Tests advance time with RunFrames, 0.02 s per frame, and assert on hearts, texts, sounds,
 * positions and scene indices.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
	public GameTests()
	{
		Engine.objects.Clear();
		Engine.invokes.Clear();
		Time.time = 0f;
		Time.timeScale = 1f;
		Input.touches = new Touch[0];
		// Reset before Level.Load, so the first Build sees these values and not those a previous
		// test left.
		PlayerCollision.currentHP = -1;
		PlayerCollision.life = 0;
		PlayerCollision.distanceAll = 0f;
		MusicInfo.musicMute = false;
		// Set through reflection because the field is non-public; Engine.objects.Clear above also
		// drops objects marked kept, which a scene load alone would carry over.
		typeof(MusicPlayer).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Advertisement.isInitialized = false;
		Advertisement.result = ShowResult.Finished;
		Level.Load();
		// In this one frame each new behaviour goes from stage 0 to 2 through Awake and Start
		// before the test acts.
		Engine.RunFrames(1);
	}

	private static T Add<T>(string tag = "Untagged") where T : Component, new()
	{
		GameObject gameObject = new GameObject(tag);
		gameObject.tag = tag;
		return gameObject.AddComponent<T>();
	}

	private static void Hit(GameObject target, string tag)
	{
		// The collider's object is new and carries the tag; Engine.Call passes the Collision only
		// to handlers that take a parameter.
		target.SendMessage("OnCollisionEnter", new Collision { collider = GameTests.Add<Collider>(tag) });
	}

	private static void Swipe(TouchPhase phase, float x)
	{
		Input.touches = new Touch[] { new Touch { phase = phase, position = new Vector2(x, 0f) } };
		// Two frames per phase, so Update sees each touch state more than once.
		Engine.RunFrames(2);
	}

	private static int HeartsShown()
	{
		return Level.heartUI.heart.Count(heart => heart.activeSelf);
	}

	private static AudioClip LastSound()
	{
		// The stub keeps only the latest PlayOneShot clip, so tests read it right after the event.
		return Level.penguin.GetComponent<AudioSource>().lastOneShot;
	}

	private static PlayerCollision Collision()
	{
		return Level.penguin.GetComponent<PlayerCollision>();
	}

	private static EndTrigger EndTrigger()
	{
		EndTrigger end = GameTests.Add<EndTrigger>();
		end.completeLevelUI = new GameObject("Complete");
		end.completeLevelUI.SetActive(false);
		// Lets the trigger pass Awake and Start before OnTriggerStay is delivered.
		Engine.RunFrames(1);
		end.gameObject.SendMessage("OnTriggerStay", GameTests.Add<Collider>("obstacle"));
		return end;
	}

	private static FinalTrigger FinalTrigger()
	{
		FinalTrigger final = GameTests.Add<FinalTrigger>();
		final.missile = new GameObject("Missile");
		final.finalPanel = new GameObject("Final");
		final.missile.SetActive(false);
		final.finalPanel.SetActive(false);
		Engine.RunFrames(1);
		final.gameObject.SendMessage("OnTriggerStay", Level.penguin.GetComponent<Collider>());
		return final;
	}

	[Fact]
	public void SteeringPushesForwardFollowsTheSwipeAndSpins()
	{
		Rigidbody body = Level.penguin.GetComponent<Rigidbody>();
		float forward = body.velocity.z;
		Engine.RunFrames(1);
		Assert.True(body.velocity.z > forward);
		// Two frames have run by now: the constructor's and the one above.
		Assert.Equal(6f, Level.penguin.transform.eulerAngles.y);
		GameTests.Swipe(TouchPhase.Began, 100f);
		GameTests.Swipe(TouchPhase.Moved, 150f);
		Assert.True(body.velocity.x > 0f);
		GameTests.Swipe(TouchPhase.Ended, 150f);
		float lifted = body.velocity.x;
		// Five frames with no touch after Ended must leave the sideways speed unchanged.
		Engine.RunFrames(5);
		Assert.Equal(lifted, body.velocity.x);
		GameTests.Swipe(TouchPhase.Began, 100f);
		GameTests.Swipe(TouchPhase.Moved, 40f);
		Assert.True(body.velocity.x < lifted);
	}

	[Fact]
	public void CameraKeepsAGrowingOffset()
	{
		Transform camera = Object.FindObjectOfType<CameraFollow>().transform;
		Level.penguin.transform.position = new Vector3(2f, 0f, 50f);
		Engine.RunFrames(2);
		Assert.Equal(2f, camera.position.x);
		// Three frames in all; 3 × 1.0003³ ≈ 3.0027, compared to 4 decimal places.
		Assert.Equal(3f * 1.0003f * 1.0003f * 1.0003f, camera.position.y, 4);
	}

	[Fact]
	public void DistanceCarriesOnFromTheLastScene()
	{
		PlayerCollision.distanceAll = 30f;
		// Reloading runs Build with distanceAll already 30; then 30 + 12 = 42, shown three digits
		// wide as "042M".
		SceneManager.LoadScene(0);
		Engine.RunFrames(1);
		Level.penguin.transform.position = new Vector3(0f, 0f, 12f);
		Engine.RunFrames(1);
		Assert.Equal("Distance: 042M", Level.distanceText.text);
	}

	[Fact]
	public void ANewGameShowsFullHeartsAndLives()
	{
		Assert.Equal(5, Level.heartUI.heartBG.Count(background => background.activeSelf));
		Assert.Equal(5, GameTests.HeartsShown());
		Assert.Equal("x 3", Level.lifeText.text);
	}

	[Fact]
	public void AWallHitCostsAHeartThenNoneUntilRecovered()
	{
		GameTests.Hit(Level.penguin, "Wall");
		Assert.Same(GameTests.Collision().penScream, GameTests.LastSound());
		Assert.Equal(4, PlayerCollision.currentHP);
		Assert.Equal(4, GameTests.HeartsShown());
		Assert.True(Level.heartUI.heartBG[4].activeSelf);
		GameTests.Hit(Level.penguin, "Wall");
		Assert.Equal(4, PlayerCollision.currentHP);
		// 151 frames move Time.time on by 3.02 s; the second hit before them must cost nothing.
		Engine.RunFrames(151);
		GameTests.Hit(Level.penguin, "Wall");
		Assert.Equal(3, GameTests.HeartsShown());
	}

	[Fact]
	public void AHeartPickupAddsAHeartUpToSix()
	{
		GameTests.Hit(Level.penguin, "Wall");
		GameTests.Hit(Level.penguin, "Heart");
		Assert.Same(GameTests.Collision().coinSound, GameTests.LastSound());
		Assert.Equal(5, GameTests.HeartsShown());
		Assert.DoesNotContain(Engine.objects, gameObject => gameObject.tag == "Heart");
		// At six hearts a further pickup must leave currentHP at 6.
		PlayerCollision.currentHP = 6;
		GameTests.Hit(Level.penguin, "Heart");
		Assert.Equal(6, PlayerCollision.currentHP);
	}

	[Fact]
	public void AnObstacleHitStopsTheMovement()
	{
		GameTests.Hit(Level.penguin, "obstacle");
		Assert.Same(GameTests.Collision().hitTarget, GameTests.LastSound());
		Rigidbody body = Level.penguin.GetComponent<Rigidbody>();
		float forward = body.velocity.z;
		Engine.RunFrames(5);
		Assert.Equal(forward, body.velocity.z);
	}

	[Fact]
	public void FallingWithHeartsLeftReloadsWithOneHeartLess()
	{
		GameObject fallen = Level.penguin;
		fallen.transform.position = new Vector3(0f, -20f, 0f);
		Engine.RunFrames(1);
		Assert.Same(GameTests.Collision().dropSound, GameTests.LastSound());
		// Cleared so that any replay of the drop sound during the next 90 frames would show.
		fallen.GetComponent<AudioSource>().lastOneShot = null;
		Engine.RunFrames(90);
		Assert.Null(fallen.GetComponent<AudioSource>().lastOneShot);
		Engine.RunFrames(12);
		// A reload removes every object not kept and Build makes a new penguin, so a different
		// object means the scene reloaded 102 frames (2.04 s) after the fall.
		Assert.NotSame(fallen, Level.penguin);
		Assert.Equal(4, GameTests.HeartsShown());
	}

	[Fact]
	public void FallingWithNoHeartsCostsALifeAndRefillsThem()
	{
		PlayerCollision.currentHP = 0;
		// Calls DropPlayer directly, so no fall is needed.
		Level.penguin.SendMessage("DropPlayer");
		Assert.Equal("x 2", Level.lifeText.text);
		Engine.RunFrames(102);
		Assert.Equal(5, GameTests.HeartsShown());
	}

	[Fact]
	public void FallingOnTheLastLifeEndsTheGameBeforeAnyTrigger()
	{
		EndTrigger end = GameTests.EndTrigger();
		FinalTrigger final = GameTests.FinalTrigger();
		PlayerCollision.life = 1;
		PlayerCollision.currentHP = 0;
		GameObject penguin = Level.penguin;
		penguin.SendMessage("DropPlayer");
		Assert.True(Level.gameOver.activeSelf);
		// 400 frames (8 s) outlast the 355-frame delays seen in the trigger tests, so neither
		// trigger nor a reload may act after game over.
		Engine.RunFrames(400);
		Assert.Same(penguin, Level.penguin);
		Assert.False(end.completeLevelUI.activeSelf);
		Assert.False(final.missile.activeSelf);
	}

	[Fact]
	public void APartnerScreamsAtHitsAndDropsThePenguinWhenItFalls()
	{
		DropParter partner = GameTests.Add<DropParter>();
		AudioSource voice = partner.gameObject.AddComponent<AudioSource>();
		partner.parterScream = new AudioClip();
		partner.penguin = Level.penguin;
		Engine.RunFrames(1);
		foreach (string tag in new string[] { "Player", "obstacle", "Wall", "Heart" })
		{
			voice.lastOneShot = null;
			GameTests.Hit(partner.gameObject, tag);
			// Every tag but "Heart" is expected to make the partner scream.
			Assert.Equal(tag != "Heart", voice.lastOneShot == partner.parterScream);
		}
		partner.transform.position = new Vector3(0f, -19f, 0f);
		Engine.RunFrames(1);
		Assert.Same(GameTests.Collision().dropSound, GameTests.LastSound());
	}

	[Fact]
	public void AnObstacleInTheEndTriggerCompletesTheLevel()
	{
		EndTrigger end = GameTests.EndTrigger();
		// Completion is expected between 345 and 355 frames (6.9 s to 7.1 s) after the trigger.
		Engine.RunFrames(345);
		Assert.False(end.completeLevelUI.activeSelf);
		Engine.RunFrames(10);
		Assert.True(end.completeLevelUI.activeSelf);
	}

	[Fact]
	public void ThePlayerInTheFinalTriggerLaunchesTheMissileThenTheEnding()
	{
		FinalTrigger final = GameTests.FinalTrigger();
		Engine.RunFrames(355);
		Assert.True(final.missile.activeSelf);
		// The ending panel is expected between 845 and 855 frames (16.9 s to 17.1 s) after the
		// trigger.
		Engine.RunFrames(490);
		Assert.False(final.finalPanel.activeSelf);
		Engine.RunFrames(10);
		Assert.True(final.finalPanel.activeSelf);
	}

	[Fact]
	public void TheLevelCompleteMenuLoadsLevels()
	{
		LevelComplete menu = GameTests.Add<LevelComplete>();
		menu.sceneName = "Final";
		// The stub loads each scene at once, so the active scene can be read straight after each
		// call: from Level1 (0) to 1, reload "Level2", then "Final" at index 2.
		menu.LoadNextLevel();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		menu.SameLevel();
		Assert.Equal("Level2", SceneManager.GetActiveScene().name);
		menu.LoadSceneName();
		Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void ASkippableAdLoadsTheNextLevelUnlessPausedAndResumesTheMusic()
	{
		LevelComplete menu = GameTests.Add<LevelComplete>();
		menu.WatchSkippableVideo();
		Engine.RunFrames(1);
		// timeScale 0 stands for a paused game; this call must not change the scene.
		Time.timeScale = 0f;
		menu.WatchSkippableVideo();
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Time.timeScale = 1f;
		Advertisement.result = ShowResult.Skipped;
		// The stub's Show calls the result callback at once with Advertisement.result.
		menu.WatchSkippableVideo();
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Assert.True(MusicPlayer.music.isPlaying);
	}

	[Fact]
	public void ARewardedAdGivesALifeOnlyWhenFinished()
	{
		LevelComplete menu = GameTests.Add<LevelComplete>();
		menu.lifeText = Level.lifeText;
		Engine.RunFrames(1);
		GameObject penguin = Level.penguin;
		foreach (ShowResult result in new ShowResult[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.result = result;
			// Skipped and Failed must both leave three lives and keep the same penguin.
			menu.WatchRewardedVideo();
			Assert.Equal(3, PlayerCollision.life);
			Assert.Same(penguin, Level.penguin);
		}
		Advertisement.result = ShowResult.Finished;
		menu.WatchRewardedVideo();
		Assert.Equal("x 4", menu.lifeText.text);
		Assert.True(MusicPlayer.music.isPlaying);
		Assert.NotSame(penguin, Level.penguin);
	}

	[Fact]
	public void OneMusicPlayerLivesOnAndPlaysEachScenesMusic()
	{
		AudioSource music = MusicPlayer.music;
		Assert.True(music.isPlaying);
		SceneManager.LoadScene(1);
		Engine.RunFrames(1);
		// Build makes a music player on every load, yet only one may remain among the objects.
		Assert.Single(Engine.objects, gameObject => gameObject.GetComponent<MusicPlayer>() != null);
		Assert.Same(music, MusicPlayer.music);
		Assert.Same(Level.music[1], music.clip);
		MusicPlayer.MusicOff();
		// Muted before the next load, whose clip must be set without playing.
		MusicInfo.musicMute = true;
		SceneManager.LoadScene(2);
		Engine.RunFrames(1);
		Assert.Same(Level.music[2], music.clip);
		Assert.False(music.isPlaying);
		MusicPlayer.MusicOn();
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void MusicSettingsShowAndKeepTheirValues()
	{
		MusicInfo.musicMute = true;
		MusicInfo.musicVolumn = 0.5f;
		MusicInfo settings = GameTests.Add<MusicInfo>();
		settings.musicOn = GameTests.Add<Toggle>();
		settings.musicOff = GameTests.Add<Toggle>();
		settings.volumnSlider = GameTests.Add<Slider>();
		// The statics are set before this frame, in which the settings component runs Awake and
		// Start.
		Engine.RunFrames(1);
		Assert.Equal(0.5f, AudioListener.volume);
		Assert.Equal(0.5f, settings.volumnSlider.value);
		Assert.True(settings.musicOff.isOn);
		settings.SetMusicOff();
		Assert.False(MusicPlayer.music.isPlaying);
		settings.SetMusicOn();
		Assert.True(MusicPlayer.music.isPlaying);
		Assert.False(MusicInfo.musicMute);
		settings.SetMusicVolumn(0.8f);
		Assert.Equal(0.8f, MusicInfo.musicVolumn);
	}

	[Fact]
	public void PausingStopsMovementAndTimers()
	{
		PauseManager pause = GameTests.Add<PauseManager>();
		GameObject penguin = Level.penguin;
		penguin.SendMessage("DropPlayer");
		pause.PauseGame();
		float z = penguin.transform.position.z;
		// At timeScale 0 the stub's deltaTime is 0, so Time.time stops, FixedUpdate and body
		// movement are skipped, and no Invoke falls due.
		Engine.RunFrames(200);
		Assert.Equal(z, penguin.transform.position.z);
		Assert.Same(penguin, Level.penguin);
		pause.ResumeGame();
		Engine.RunFrames(1);
		Assert.True(penguin.transform.position.z > z);
		// 1 + 101 = 102 frames after resuming, the same reload delay as in the falling test.
		Engine.RunFrames(101);
		Assert.NotSame(penguin, Level.penguin);
	}

	[Fact]
	public void PlatformsMoveAndTurnBackAtABounce()
	{
		GroundMove ground = GameTests.Add<GroundMove>();
		GroundMoveV groundV = GameTests.Add<GroundMoveV>();
		Engine.RunFrames(1);
		ground.gameObject.SendMessage("OnTriggerEnter", GameTests.Add<Collider>("Bounce"));
		groundV.gameObject.SendMessage("OnTriggerEnter", GameTests.Add<Collider>("Bounce"));
		// The first frame above ran Awake, Start and Update together, since Send moves the stage
		// forward within one frame.
		Engine.RunFrames(2);
		Assert.Equal(-0.12f, ground.transform.position.x, 4);
		Assert.Equal(-0.12f, groundV.transform.position.y, 4);
	}

	[Fact]
	public void DecorationsTurnAndScroll()
	{
		Rotation rotation = GameTests.Add<Rotation>();
		rotation.rotSpeedX = 2f;
		ScrollTexture scroll = GameTests.Add<ScrollTexture>();
		Renderer renderer = scroll.gameObject.AddComponent<Renderer>();
		Engine.RunFrames(2);
		Assert.Equal(4f, rotation.transform.eulerAngles.x);
		Assert.Equal(2f, rotation.transform.eulerAngles.y);
		// Time.time is 0.06 here: the constructor's frame plus these two.
		Assert.Equal(Time.time * 0.3f, renderer.material.mainTextureOffset.y);
	}
}
