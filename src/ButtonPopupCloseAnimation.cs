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
	/// Closes the popup this button sits on and no other, whatever isCloseOnlyThis says.
	/// </summary>
	public void OnClose(bool isPlaySE = true, bool isCloseAfterEvent = true, bool isCloseOnlyThis = false) {
		if (isPlaySE) {
			SingletonBehaviour<SoundPlayManager>.Instance.PlayPopupClose();
		}
		Destroy(GetPopupObject());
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
