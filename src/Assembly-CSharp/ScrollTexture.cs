/*
 * Scrolls the material's main texture offset in proportion to elapsed time: after 10 seconds at
 * 0.6, the x offset is 6.
 */
using UnityEngine;

public class ScrollTexture : MonoBehaviour
{
	private void Update()
	{
		float x = Time.time * this.scrollX;
		float y = Time.time * this.scrollY;
		base.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(x, y);
	}

	public float scrollX = 0.6f;

	public float scrollY = 0.3f;
}
