/*
 * Ties the terms checkbox to the purchase button: each change of the Toggle's value enables or
 * disables that button through SkinBuyConfirmContentsView.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
///スキント開放ポップアップの規約チェックボックス.
/// </summary>
[RequireComponent(typeof(Toggle))]
public class SkinUnlockTermToggle : MonoBehaviour{
	//チェックの状態を保持する変数
	private Toggle toggle;

	void Awake(){
		// RequireComponent ensures the Toggle exists, and the listener is added once, in Awake.
		toggle = GetComponent<Toggle>();
		// onValueChangedにリスナーを追加（isOn属性の値が変化した時に実行）
		toggle.onValueChanged.AddListener(OnToggleValueChange);
	}
	private void OnToggleValueChange(bool value){
		SingletonBehaviour<SkinBuyConfirmContentsView>.Instance.SetActivePurchasedButton( value );
	}
}
