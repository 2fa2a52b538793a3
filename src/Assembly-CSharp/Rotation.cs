/*
 * Rotates the object every frame by the set degrees on each axis, so the spin rate depends on
 * frame rate.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
	private void Update()
	{
		base.transform.Rotate(this.rotSpeedX, this.rotSpeedY, this.rotSpeedZ);
	}

	public float rotSpeedY = 1f;

	public float rotSpeedX;

	public float rotSpeedZ;
}
