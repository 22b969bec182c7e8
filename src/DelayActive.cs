using UnityEngine;
using System.Collections;

/// <summary>
/// Activates its object again delayTime seconds after it was deactivated. The delay runs on
/// DelayActiveBase, because an inactive object can't run coroutines.
/// </summary>
public class DelayActive : MonoBehaviour {
	public float delayTime;

	void OnDisable(){
		if (DelayActiveBase.Instance != null) {
			DelayActiveBase.Instance.wakeUp(this);
		}
	}

	public IEnumerator delayWakeUp(){
		// WaitForSeconds uses scaled time, so a timeScale of 0 keeps the object inactive.
		yield return new WaitForSeconds(delayTime);
		if (this != null) {
			this.gameObject.SetActive(true);
		}
	}
}
