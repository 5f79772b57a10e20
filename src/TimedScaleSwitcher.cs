/*
 * Cycles the object's localScale through ScaleSets, holding each for time seconds, repeating
 * forever and restarting from the first set on every enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedScaleSwitcher : MonoBehaviour
{
	public Vector2[] ScaleSets = { Vector2.one, new Vector2(1, -1), new Vector2(-1, -1), new Vector2(-1, 1) };
	public float time = 0.6f;
	public void OnEnable()
    {
		StartCoroutine(SwitchScale_coroutine());

	}

	public IEnumerator SwitchScale_coroutine()
	{
		// Built once per enable, so a changed time applies from the next enable.
		WaitForSeconds switchInterval = new WaitForSeconds(time);
		while (true)
		{
			for (int i = 0; i < ScaleSets.Length; i++)
			{
				transform.localScale = ScaleSets[i];
				yield return switchInterval;
			}

		}
	}
}
