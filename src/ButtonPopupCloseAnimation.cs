using UnityEngine;
using UnityEngine.Events;
using Dortefen.PageFlow;

/// <summary>
/// A button on a popup that closes the popup it sits on.
/// </summary>
public class ButtonPopupCloseAnimation : SimpleBaseButton {
	/// <summary>Runs after the popup closed (the popup view's after-close handler, set in the inspector).</summary>
	public UnityEvent closeAfterEvent = new UnityEvent();

	/// <summary>
	/// isCloseOnlyThis keeps the other popups open (one opened just before, to follow this one);
	/// otherwise every popup closes.
	/// </summary>
	public void OnClose(bool isPlaySE = true, bool isCloseAfterEvent = true, bool isCloseOnlyThis = false) {
		if (isPlaySE) {
			SingletonBehaviour<SoundPlayManager>.Instance.PlayPopupClose();
		}
		if (isCloseOnlyThis) {
			Destroy(GetPopupObject());
		} else {
			PopupManager.ClearPopup();
		}
		if (isCloseAfterEvent) {
			closeAfterEvent.Invoke();
		}
	}

	private GameObject GetPopupObject() {
		GameObject popupParent = GameObjectManager.GetUiPopupParentObj();
		Transform popup = this.transform;
		while (popup.parent != null && (popupParent == null || popup.parent != popupParent.transform)) {
			popup = popup.parent;
		}
		return popup.gameObject;
	}
}
