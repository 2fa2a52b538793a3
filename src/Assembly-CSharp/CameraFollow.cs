/*
 * Keeps the camera at its starting offset from the player, and scales that offset up slightly each
 * physics step.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
	public Transform player;

	private Vector3 offset;

	private void Start()
	{
		this.offset = base.transform.position - this.player.position;
	}

	private void FixedUpdate()
	{
		// This compounds: after 1000 physics steps the offset is about 1.35 times its starting
		// length.
		this.offset *= 1.0003f;
		base.transform.position = this.player.position + this.offset;
	}
}
