/*
 * Keeps this renderer's sorting order a fixed offset above its nearest parent Canvas, recomputed
 * on Awake and on inspector changes, in edit mode too.
 */
using UnityEngine;

[RequireComponent(typeof(Renderer))]
[ExecuteInEditMode]
public class SetAutoSortingOrder : MonoBehaviour {
	public int offsetSortingOrder;

	void Awake(){
		SetOrderInLayer ();
	}

	void OnValidate() {
		SetOrderInLayer();
	}

	void SetOrderInLayer () {
		var canvas = GetComponentInParent<Canvas>();
		// Without a parent Canvas the order is left unchanged.
		if (canvas != null) {
			GetComponent<Renderer>().sortingOrder = canvas.sortingOrder + offsetSortingOrder;
		}
	}
}
