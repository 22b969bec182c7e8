/*
 * Builds the shop screen prefab with nine racks, each holding an unlock-confirm button that points
 * back at its rack view, and adds the rack-unlock confirm and common dialog popups. It then flows
 * to Sales and returns the rack views found under the screen that is actually shown.
 */
using UnityEngine;

namespace Game.Tests
{
	/// <summary>The shop screen with its nine racks, and the rack-unlock and dialog popups.</summary>
	public static class SalesScreen
	{
		public static RackObjectContentsView[] Open()
		{
			GameObject screen = Resources.NewPrefab("Screen/UI/UI_Sales");
			TestScene.Fill(screen.AddComponent<SalesContentsView>());
			TestScene.Fill(screen.AddComponent<SalesTextFlowController>());
			RackContentsView racks = TestScene.Fill(screen.AddComponent<RackContentsView>());
			for (int i = 0; i < 9; i++)
			{
				GameObject rack = new GameObject("Rack" + i);
				rack.transform.SetParent(racks.rackObjectContentsParent.transform, false);
				RackObjectContentsView view = TestScene.Fill(rack.AddComponent<RackObjectContentsView>());
				RackUnlockConfirmButton unlock = TestScene.Make<RackUnlockConfirmButton>("UnlockButton");
				// Parenting the button under its rack lets GetComponentInChildren on a rack find
				// that rack's own button.
				unlock.transform.SetParent(rack.transform, false);
				unlock.parentRackObjectContentsView = view;
			}
			GameObject confirm = Resources.NewPrefab("Screen/Popup/UI_Popup_RackUnlockConfirm");
			RackUnlockConfirmContentsView confirmView = TestScene.Fill(confirm.AddComponent<RackUnlockConfirmContentsView>(), 1, "destroyPopupBaseObj");
			// destroyPopupBaseObj is named in the Fill call and then set to the popup's own root
			// object.
			confirmView.destroyPopupBaseObj = confirm;
			confirm.AddComponent<RackUnlockButton>();
			TestScene.Fill(Resources.NewPrefab("Screen/Popup/UI_Popup_CommonDialog").AddComponent<DialogPopup>());
			TestScene.Flow(new FlowLogic_Sales(), "Sales");
			// The views come from the screen the flow created, not from the prefab, in child order
			// Rack0 to Rack8.
			return Object.FindObjectOfType<RackContentsView>().GetComponentsInChildren<RackObjectContentsView>();
		}
	}
}
