using UnityEngine;

public class IsDebugActiveObject : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Checked only once at Start, so later changes to debug mode do not show or hide this
		// object.
		gameObject.SetActive(DebugManager.Instance.IsDebugMode());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
