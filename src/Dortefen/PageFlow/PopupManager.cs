/*
 * Loads popup prefabs from Resources under "Screen/Popup/" and clones them beneath the shared
 * popup parent through InstantiateManager. By default, existing popups are destroyed first.
 * Finding and clearing by name work because each clone keeps its prefab's name.
 */
using UnityEngine;
using Dortefen;
using Dortefen.PageFlow;

namespace Dortefen.PageFlow
{
	public static class PopupManager
	{
		public static GameObject CreatePopup( string displayPopupPrefabName ,bool isPopupDestroy = true)
		{
			if (isPopupDestroy) {
				ClearPopup();
			}
			// If no prefab has this name, null is returned, but any clearing above has already
			// run.
			GameObject createPrefabObj =  (GameObject)Resources.Load( "Screen/Popup/" + displayPopupPrefabName);
			GameObject resultObj = null;
			if(createPrefabObj != null){
				resultObj = InstantiateManager.Instantiate(GameObjectManager.GetUiPopupParentObj() , createPrefabObj);
			}
			return resultObj;
		}

		public static void ClearPopup(){
			foreach( Transform childTransform in GameObjectManager.GetUiPopupParentObj().transform ){
				// Destroy is deferred to the end of the frame, so cleared popups still turn up in
				// lookups until then.
				GameObject.Destroy( childTransform.gameObject );
			}
		}

		public static void ClearPopup(string popupName){
			foreach( Transform childTransform in GameObjectManager.GetUiPopupParentObj().transform ){
				if( childTransform.name == popupName ){
					GameObject.Destroy( childTransform.gameObject );
				}
			}
		}

		public static GameObject GetPopupObject(string popupName)
		{
			GameObject resultObj = null;
			Transform trans = GameObjectManager.GetUiPopupParentObj().transform.FindChild(popupName); 
			if( trans != null ){
				resultObj = trans.gameObject;
			}
			return resultObj;
		}
	}
}
