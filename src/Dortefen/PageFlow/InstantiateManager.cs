/*
 * Clones a prefab under a parent object at the parent's local origin. The second overload reuses
 * the first and then moves the clone to a given local offset.
 */
using UnityEngine;
using Dortefen;
using Dortefen.PageFlow;

namespace Dortefen.PageFlow
{
	public static class InstantiateManager
	{
		public static GameObject Instantiate(GameObject parentObj,  GameObject createObj  ){
			GameObject obj = (GameObject)GameObject.Instantiate(createObj, parentObj.transform.position, parentObj.transform.rotation);
			obj.transform.SetParent(parentObj.transform , false);
			obj.transform.localPosition = Vector3.zero;
			// Overwrites Unity's "(Clone)" suffix so callers can find the child by the prefab's
			// name.
			obj.name = createObj.name;
			return obj;
		}

		public static GameObject Instantiate(GameObject parentObj, GameObject createObj, Vector3 localPosition){
			GameObject obj = Instantiate(parentObj, createObj);
			obj.transform.localPosition = localPosition;
			return obj;
		}
	}
}
