/*
 * Caches the UI camera, 3D camera and popup parent, finding each by its scene object name on first
 * use and again whenever the cached reference compares equal to null, such as after the object is
 * destroyed.
 */
using UnityEngine;

public static class GameObjectManager {
	private static Camera _uiCameraObj;
	private static Camera _3DCameraObj;
	private static GameObject _uiPopupParentObj;

	public static Camera GetUICameraObj(){
		if (_uiCameraObj == null) {
			GameObject cameraObj = GameObject.Find("UICamera");
			_uiCameraObj = cameraObj.GetComponent<Camera> ();
		}
		return _uiCameraObj;
	}

	public static Camera Get3DCameraObj(){
		if(_3DCameraObj == null){
			GameObject cameraObj = GameObject.Find("3DCamera");
			_3DCameraObj = cameraObj.GetComponent<Camera> ();
		}
		return _3DCameraObj;
	}

	public static GameObject GetUiPopupParentObj(){
		if (_uiPopupParentObj == null) {
			_uiPopupParentObj = GameObject.Find("UIPopupParent");
		}
		return _uiPopupParentObj;
	}
}
