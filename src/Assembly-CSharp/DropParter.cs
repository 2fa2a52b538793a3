/*
 * Watches this object's height, and once it falls below -18 sends DropPlayer to the penguin
 * object. It also plays a scream when it hits the player, an obstacle or a wall.
 */
using UnityEngine;

public class DropParter : MonoBehaviour
{
	private Transform transParter;

	private bool parterDropped;

	public AudioClip parterScream;

	private AudioSource AS;

	public GameObject penguin;

	private void Start()
	{
		this.transParter = base.GetComponent<Transform>();
		this.AS = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (this.transParter.position.y < -18f)
		{
			this.parterDropped = true;
			// This runs every frame while the object stays below -18, not just once.
			this.penguin.SendMessage("DropPlayer");
		}
	}

	private void OnCollisionEnter(Collision collisionInfo)
	{
		if (collisionInfo.collider.tag == "Player" || collisionInfo.collider.tag == "obstacle" || collisionInfo.collider.tag == "Wall")
		{
			this.AS.PlayOneShot(this.parterScream);
		}
	}
}
