/*
 * Slides this object along x at moveSpeed units per second. Entering a trigger tagged Bounce flips
 * its direction, so two Bounce markers make it go back and forth.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour
{
	private void Update()
	{
		if (this.moveLeft)
		{
			Vector3 position = base.transform.position;
			// Scaling by Time.deltaTime keeps the speed independent of frame rate: at speed 6 and
			// 60 fps, each frame moves 0.1 units.
			position.x -= this.moveSpeed * Time.deltaTime;
			base.transform.position = position;
			return;
		}
		Vector3 position2 = base.transform.position;
		position2.x += this.moveSpeed * Time.deltaTime;
		base.transform.position = position2;
	}

	private void OnTriggerEnter(Collider target)
	{
		if (target.tag == "Bounce")
		{
			this.moveLeft = !this.moveLeft;
		}
	}

	public float moveSpeed = 6f;

	[SerializeField]
	private bool moveLeft;
}
