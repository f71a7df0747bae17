/*
 * Destroys its GameObject TimeToLive_s seconds after Awake, using a coroutine started there.
 */
using System.Collections;
using UnityEngine;

public class DestroyDelay : MonoBehaviour
{
    public float TimeToLive_s = 3;

	void Awake()
	{
		StartCoroutine (TimeToLive());
	}

	IEnumerator TimeToLive()
	{
		yield return new WaitForSeconds(TimeToLive_s);
		Destroy (gameObject);
	}
}
