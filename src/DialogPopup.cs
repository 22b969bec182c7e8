/*
 * Singleton dialog whose buttons and texts are set on each ShowDialog call. Confirm shows yes and
 * no, and OK shows only ok. The caller chooses whether the texts pass through
 * CommonUtil.TextForming. SetPosition moves the window by its anchored position.
 */
using UnityEngine;
using Dortefen.Util;
using UnityEngine.UI;

public class DialogPopup : SingletonBehaviour<DialogPopup>
{
	public enum DialogButtonKind
	{
		Confirm,
		OK
	}

	[SerializeField]
	private Text titleTextObj;

	[SerializeField]
	private Text detailTextObj;

	[SerializeField]
	GameObject yesButtonObject;
	[SerializeField]
	GameObject noButtonObject;

	[SerializeField]
	GameObject okButtonObject;

	[SerializeField]
	public GameObject closeButton;

	[SerializeField]
	RectTransform windowTr;

	/// <summary>
	/// With the defaults, title and detail are empty strings and the close button is hidden.
	/// </summary>
	public void ShowDialog(DialogButtonKind buttonKind, string detailText = "", string titleText = "", bool useCloseButton = false, bool useTextForming = true)
	{
		// All three buttons are hidden first, so a previous call's choice never carries over into
		// this one.
		yesButtonObject.SetActive(false);
		noButtonObject.SetActive(false);
		okButtonObject.SetActive(false);

		closeButton.SetActive(useCloseButton);

		switch(buttonKind)
		{
			case DialogButtonKind.Confirm:
			{
				yesButtonObject.SetActive(true);
				noButtonObject.SetActive(true);
				break;
			}

			case DialogButtonKind.OK:
			{
				okButtonObject.SetActive(true);
				break;
			}
		}

		if (useTextForming)
		{
			titleTextObj.text = CommonUtil.TextForming(titleText, titleTextObj, true);
			detailTextObj.text = CommonUtil.TextForming(detailText, detailTextObj, true);
		}
		else
		{
			titleTextObj.text = titleText;
			detailTextObj.text = detailText;
		}
	}

	public void SetPosition(Vector2 windowPosition)
	{
		windowTr.anchoredPosition = windowPosition;
	}
}
