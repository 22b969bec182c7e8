/*
 * Makes a RectTransform follow the pointer while dragging, by starting a short position tween from
 * its current local position to that position plus the drag delta.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace uTools
{
	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
	public class uDragObject : MonoBehaviour,IDragHandler
	{
		public RectTransform target;

		RectTransform cacheTarget {
			get {
				// Falls back to this object's own RectTransform and stores it in target, so the
				// lookup runs only once.
				if(target==null)	target = GetComponent<RectTransform> ();

				return target;
			}
		}

		void Start () {
		}

		void Update () {
		}

		public void OnDrag(PointerEventData eventData){
			Vector3 origin = cacheTarget.localPosition;
			// Only the x and y of the pointer delta are added, with no scaling applied, and z is
			// kept.
			Vector3 moveto = origin + new Vector3( eventData.delta.x, eventData.delta.y, 0);

			uTweenPosition.Begin(cacheTarget.gameObject, origin, moveto, 0.02f,0);//drag中のイベントは16ms後くらいに実行されるのでそれに合わせる
		}
	}
}
