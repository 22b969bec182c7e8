/*
 * After Start, shows a loading object for a random 2 to 3 seconds, then hides it and asks the
 * linked native ad view to show its ad. Does nothing when ad requests are disabled.
 */
using UnityEngine;
using System.Collections;

public class StoryAdNativeLoadController : MonoBehaviour {
	[SerializeField]
	NendNativeContentsView nendNativeContentsView;

	[SerializeField]
	GameObject loadingObj;

	Vector2 loadingTimeRange = new Vector2(2f, 3f);

	void Start()
	{
		if (!NendAdManager.canRequest)
			return;
		
		loadingObj.SetActive(true);
		var loadTime = UnityEngine.Random.Range(loadingTimeRange.x, loadingTimeRange.y);
		CallWaitForSeconds(loadTime, () => {
			loadingObj.SetActive(false);
			nendNativeContentsView.Show();
		});
	}

	public void CallWaitForSeconds(float seconds, System.Action act)
	{
		StartCoroutine(DoCallWaitForSeconds(seconds, act));
	}

	IEnumerator DoCallWaitForSeconds(float seconds, System.Action act)
	{
		yield return new WaitForSeconds(seconds);
		act();
	}
}
