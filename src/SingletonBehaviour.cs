using UnityEngine;

/// <summary>
/// Found by a scene search on first use, and again after the object was destroyed. Stays null if
/// the scene has no such object; nothing is created here.
/// </summary>
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance = null;

	public static T Instance {
		get {
			if (instance == null) {
				instance = (T)FindObjectOfType(typeof(T));
			}
			return instance;
		}
	}
}
