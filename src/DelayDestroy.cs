using UnityEngine;

public class DelayDestroy : MonoBehaviour {
	public float delayTime;

	// Use this for initialization
	void Start () {
		// Timed from Start, not from enabling. The delay is in scaled seconds.
		Destroy(this.gameObject,delayTime);
	}
}
