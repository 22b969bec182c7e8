/*
 * Scene host for DelayActive coroutines, found lazily and cached; they live on this host, so
 * disabling it stops them all.
 */
using UnityEngine;

public class DelayActiveBase : MonoBehaviour {

	static DelayActiveBase instance=null;
	
	public static DelayActiveBase Instance {
		get {
			if(instance==null){
				instance = (DelayActiveBase)FindObjectOfType(typeof(DelayActiveBase));
			}
			return instance;
		}
	}

	public void wakeUp(DelayActive da){
		StartCoroutine(da.delayWakeUp());
	}

	void OnDisable(){
		StopAllCoroutines ();
	}
}
