/*
 * Deactivates its GameObject delayTime seconds after it is enabled; the flag stops a second
 * coroutine while one waits.
 */
using UnityEngine;
using System.Collections;

public class DelayInActive : MonoBehaviour {
	public float delayTime;

	bool enabledFlg=false;

	void OnEnable(){
		if(!enabledFlg){
			StartCoroutine(delayInactive());
			enabledFlg=true;
		}
	}

	public IEnumerator delayInactive(){
		yield return new WaitForSeconds(delayTime);
		this.gameObject.SetActive(false);
	}

	void OnDisable(){
		enabledFlg = false;
	}
}
