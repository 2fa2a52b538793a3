/*
 * Runs a short scripted session of the game on the stub engine and prints the outcome. Level.Load
 * registers Level.Build as the scene-loaded callback and loads build index 0. Build creates the
 * penguin, camera, music and UI objects and stores them in Level's static fields, and every later
 * scene load runs Build again and replaces those references. Main then advances the frame loop,
 * feeds one rightward touch swipe and lets the game run on. Last, it reads the distance text,
 * lives text, active hearts and penguin position.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public static void Main()
	{
		Level.Load();
		Engine.RunFrames(50);
		// Each phase is the only touch for 10 frames (0.2 s): press at x 100, drag to 180, release
		// at 180.
		foreach ((TouchPhase phase, float x) touch in new[] { (TouchPhase.Began, 100f), (TouchPhase.Moved, 180f), (TouchPhase.Ended, 180f) })
		{
			Input.touches = new Touch[] { new Touch { phase = touch.phase, position = new Vector2(touch.x, 300f) } };
			Engine.RunFrames(10);
		}
		Input.touches = new Touch[0];
		Engine.RunFrames(50);
		// Read from Level after the frames, since any scene reload during them would have replaced
		// the penguin.
		Vector3 position = Level.penguin.transform.position;
		Console.WriteLine(Level.distanceText.text);
		Console.WriteLine("Lives: " + Level.lifeText.text);
		Console.WriteLine("Hearts: " + Level.heartUI.heart.Count(heart => heart.activeSelf));
		Console.WriteLine("Penguin: ({0:0.00}, {1:0.00}, {2:0.00}), began at (0.00, 0.00, 0.00)", position.x, position.y, position.z);
	}
}

public static class Level
{
	public static AudioClip[] music = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip() };

	public static GameObject penguin;

	public static Text distanceText;

	public static Text lifeText;

	public static GameObject gameOver;

	public static Heart heartUI;

	public static void Load()
	{
		SceneManager.buildScenes = new string[] { "Level1", "Level2", "Final" };
		// Assigned, not added, and before LoadScene, which calls it at once.
		SceneManager.sceneLoaded = Level.Build;
		SceneManager.LoadScene(0);
	}

	private static void Build(Scene scene)
	{
		GameObject musicPlayer = new GameObject("Music Player");
		musicPlayer.AddComponent<AudioSource>();
		musicPlayer.AddComponent<MusicPlayer>();
		// The clip is chosen by build index, so music needs one clip per entry in buildScenes; a
		// fourth scene would index past the array and throw.
		new GameObject("Scene Music").AddComponent<ChangeMusic>().sceneMusic = Level.music[scene.buildIndex];
		Level.distanceText = new GameObject("Distance").AddComponent<Text>();
		Level.lifeText = new GameObject("Life").AddComponent<Text>();
		Level.gameOver = new GameObject("Game Over");
		Level.gameOver.SetActive(false);
		Level.heartUI = new GameObject("Hearts").AddComponent<Heart>();
		Level.heartUI.heartBG = new GameObject[6];
		for (int i = 0; i < 6; i++)
		{
			Level.heartUI.heartBG[i] = new GameObject("Heart Background");
			new GameObject("Heart").transform.SetParent(Level.heartUI.heartBG[i].transform);
		}
		Level.penguin = new GameObject("Penguin");
		Level.penguin.tag = "Player";
		Level.penguin.AddComponent<Rigidbody>();
		Level.penguin.AddComponent<AudioSource>();
		Level.penguin.AddComponent<Collider>();
		PlayerCollision collision = Level.penguin.AddComponent<PlayerCollision>();
		collision.hp = 5;
		collision.totalLife = 3;
		collision.distanceText = Level.distanceText;
		collision.lifeText = Level.lifeText;
		collision.gameOver = Level.gameOver;
		collision.movement = Level.penguin.AddComponent<PlayerController>();
		collision.dropSound = new AudioClip();
		collision.hitTarget = new AudioClip();
		collision.penScream = new AudioClip();
		collision.coinSound = new AudioClip();
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0f, 3f, -6f);
		camera.AddComponent<CameraFollow>().player = Level.penguin.transform;
	}
}
