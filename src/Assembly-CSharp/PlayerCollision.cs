/*
 * Tracks the player's health, lives and distance through static fields that survive scene reloads,
 * and drives the heart and text UI. Start restores or initialises those values. Update adds up
 * distance and catches falls. Collisions hurt, heal or stop the player. A fall costs a heart.
 * Below zero health a life is lost, and at zero lives the game-over panel shows and Die fires,
 * which stops the level-complete triggers.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerCollision : MonoBehaviour
{
	private void Start()
	{
		// distanceAll carries over from earlier loads of the scene, so the counter keeps going
		// from where it was.
		this.distanceStart = PlayerCollision.distanceAll;
		if (PlayerCollision.currentHP == 0)
		{
			PlayerCollision.currentHP = 0;
		}
		else if (PlayerCollision.currentHP < 0)
		{
			PlayerCollision.currentHP = this.hp;
		}
		this.hurtTime = 0f;
		// A static life of 0 means the first run or after game over, and it resets to totalLife.
		if (PlayerCollision.life == 0)
		{
			PlayerCollision.life = this.totalLife;
		}
		this.lifeText.text = "x " + PlayerCollision.life.ToString();
		this.heartUI = FindObjectOfType<Heart>();
		// hp decides how many heart slots show, and currentHP decides how many of them are filled.
		for (int i = 0; i < this.heartUI.heart.Length; i++)
		{
			if (i < this.hp)
			{
				this.heartUI.heartBG[i].SetActive(true);
			}
			else
			{
				this.heartUI.heartBG[i].SetActive(false);
			}
			if (i < PlayerCollision.currentHP)
			{
				this.heartUI.heart[i].SetActive(true);
			}
			else
			{
				this.heartUI.heart[i].SetActive(false);
			}
		}
		this.transPlayer = base.GetComponent<Transform>();
		this.AS = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
		this.distanceGone = this.transPlayer.position.z;
		PlayerCollision.distanceAll = this.distanceGone + this.distanceStart;
		// The format pads to three digits: 42.7 shows as "Distance: 043M".
		this.distanceText.text = "Distance: " + PlayerCollision.distanceAll.ToString("000M");
		if (this.transPlayer.position.y < -18f)
		{
			this.DropPlayer();
		}
	}

	public void DropPlayer()
	{
		// The flag limits falls to one per scene load, even though Update calls this every frame
		// while below -18.
		if (!this.playerDropped)
		{
			this.playerDropped = true;
			// Trace with currentHP 0: it drops to -1, a life is lost, and with lives left it
			// becomes -2 before the restart. Start then refills it because it is negative.
			PlayerCollision.currentHP--;
			this.AS.PlayOneShot(this.dropSound);
			if (PlayerCollision.currentHP < 0)
			{
				PlayerCollision.life--;
				this.lifeText.text = "x " + PlayerCollision.life.ToString();
				if (PlayerCollision.life == 0)
				{
					this.gameOver.SetActive(true);
					// With no subscribers Die is null. Either way no restart is scheduled, so the
					// game-over panel stays.
					if (PlayerCollision.Die != null)
					{
						PlayerCollision.Die();
						return;
					}
				}
				else
				{
					PlayerCollision.currentHP--;
					base.Invoke("Restart", 2f);
					return;
				}
			}
			else
			{
				base.Invoke("Restart", 2f);
			}
		}
	}

	private void Restart()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene().name);
	}

	private void OnCollisionEnter(Collision collisionInfo)
	{
		// hurtTime gives recoverTime seconds of immunity: a wall hit at 10 s with recoverTime 3
		// ignores further wall hits until 13 s.
		if (collisionInfo.collider.tag == "Wall" && this.hurtTime < Time.time)
		{
			this.AS.PlayOneShot(this.penScream);
			if (PlayerCollision.currentHP > 0)
			{
				PlayerCollision.currentHP--;
				// The decrement comes first, so the index is the last filled heart: from 6,
				// currentHP becomes 5 and heart[5] is hidden.
				this.heartUI.heart[PlayerCollision.currentHP].SetActive(false);
			}
			this.hurtTime = Time.time + this.recoverTime;
		}
		if (collisionInfo.collider.tag == "obstacle")
		{
			// Turning off PlayerController stops both steering and the forward force.
			this.movement.enabled = false;
			this.AS.PlayOneShot(this.hitTarget);
		}
		if (collisionInfo.collider.tag == "Heart")
		{
			this.AS.PlayOneShot(this.coinSound);
			// Healing is capped at 6 whatever hp is set to.
			if (PlayerCollision.currentHP < 6)
			{
				PlayerCollision.currentHP++;
			}
			for (int i = 0; i < this.heartUI.heart.Length; i++)
			{
				if (i < PlayerCollision.currentHP)
				{
					this.heartUI.heart[i].SetActive(true);
				}
				else
				{
					this.heartUI.heart[i].SetActive(false);
				}
			}
			UnityEngine.Object.Destroy(collisionInfo.gameObject);
		}
	}

	/// <summary>
	/// Static, so subscribers stay registered across scene loads until they remove themselves.
	/// </summary>
	public static event PlayerCollision.DieEventHandler Die;

	private float distanceStart;

	private float distanceGone;

	public Text distanceText;

	private Transform transPlayer;

	public int hp = 6;

	public float recoverTime = 3f;

	public static float distanceAll = 0f;

	/// <summary>
	/// -1 marks health that has not been set yet, and Start turns it into hp.
	/// </summary>
	public static int currentHP = -1;

	public int totalLife;

	public static int life;

	public Text lifeText;

	public GameObject gameOver;

	private GameObject[] Heart;

	private Heart heartUI;

	private float hurtTime;

	private bool playerDropped;

	public PlayerController movement;

	private AudioSource AS;

	public AudioClip dropSound;

	public AudioClip hitTarget;

	public AudioClip penScream;

	public AudioClip coinSound;

	public delegate void DieEventHandler();
}
