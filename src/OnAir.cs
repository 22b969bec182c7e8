/*
 * Shows one "on air" pattern picked at random by weight and hides the rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnAir : MonoBehaviour
{
	public GameObject[] onAirPatterns;
	public int[] onAirPatternsWeights;

	public void Init()
	{
		int index = CasualUtils.GetRandomIndex(onAirPatternsWeights);
		// If the weighted pick falls at or past the end of the pattern array, the first pattern is
		// used.
		if (index >= onAirPatterns.Length)
		{
			index = 0;
		}

		foreach (GameObject patterns in onAirPatterns)
		{
			patterns.SetActive(false);
		}
		onAirPatterns[index].SetActive(true);
	}
}
