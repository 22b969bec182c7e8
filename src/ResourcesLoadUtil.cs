/*
 * Loads Resources assets by path and keeps each in a static cache for later calls, except through
 * GetGameObjDontCache.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ResourcesLoadUtil {

	private static Dictionary<string, Object> cache = new Dictionary<string, Object>();

	/// <summary>
	/// A prefab from Resources, kept after the first load.
	/// </summary>
	public static GameObject GetGameObj(string path, bool isLog = false) {
		return GetCommonObj(path, isLog) as GameObject;
	}

	public static GameObject GetGameObjDontCache(string path, bool isLog = false) {
		GameObject obj = Resources.Load(path) as GameObject;
		if (obj == null && isLog) {
			Debug.LogWarning("ResourcesLoadUtil: nothing at " + path);
		}
		return obj;
	}

	public static Object GetCommonObj(string path, bool isLog = false) {
		Object obj;
		// A cached null, or an object since destroyed, is loaded again; Unity's == treats a
		// destroyed object as null.
		if (!cache.TryGetValue(path, out obj) || obj == null) {
			obj = Resources.Load(path);
			cache[path] = obj;
		}
		if (obj == null && isLog) {
			Debug.LogWarning("ResourcesLoadUtil: nothing at " + path);
		}
		return obj;
	}
}
