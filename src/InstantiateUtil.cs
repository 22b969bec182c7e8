/*
 * Creates an object under parentObj through InstantiateManager, from a prefab given directly or
 * loaded by path through ResourcesLoadUtil's cache.
 */
using UnityEngine;
using Dortefen.PageFlow;

public static class InstantiateUtil {

	public static GameObject Instantiate(GameObject parentObj, GameObject createObj) {
		return InstantiateManager.Instantiate(parentObj, createObj);
	}

	public static GameObject Instantiate(GameObject parentObj, string resourcesPath) {
		return InstantiateManager.Instantiate(parentObj, ResourcesLoadUtil.GetGameObj(resourcesPath));
	}
}
