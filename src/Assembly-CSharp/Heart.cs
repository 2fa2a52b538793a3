/*
 * On Awake, collects the first child of each heart background into heart, in the same order.
 */
using UnityEngine;

public class Heart : MonoBehaviour
{
	private void Awake()
	{
		this.heart = new GameObject[this.heartBG.Length];
		for (int i = 0; i < this.heartBG.Length; i++)
		{
			this.heart[i] = this.heartBG[i].transform.GetChild(0).gameObject;
		}
	}

	public GameObject[] heartBG;

	[HideInInspector]
	public GameObject[] heart;
}
