/*
 * Links a Toggle on the same object to the interactable state of the confirm popup's purchase
 * button.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Toggle))]
public class RackUnlockTermToggle : MonoBehaviour {
    private Toggle toggle;

    private void Awake()
    {
        // RequireComponent ensures a Toggle exists here. The listener is added once, in Awake.
        toggle = GetComponent<Toggle>();
        toggle.onValueChanged.AddListener(OnToggleValueChange);
    }

    private void OnToggleValueChange(bool value)
    {
        // Needs a RackUnlockConfirmContentsView instance to be present whenever the toggle
        // changes.
        SingletonBehaviour<RackUnlockConfirmContentsView>.Instance.SetActivePurchasedButton(value);
    }
}
