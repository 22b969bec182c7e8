/*
 * Gates Adfurikun ad requests on the static canRequest switch and on the singleton's test mode,
 * then forwards show and hide calls to the serialized AdfurikunUtility object. The interstitial
 * close and not-displayed callbacks clear the shared isInterSticialActive flag and hide the
 * AdManager input guard. A custom close with index 0 starts a small Update state machine that
 * calls Application.Quit two Update calls later.
 */
using UnityEngine;

/// <summary>
/// Adfurikuns banner controller.
/// </summary>
using System;

public class AdfurikunBannerController : SingletonBehaviour<AdfurikunBannerController>
{
	/// <summary>
	/// QUIT_WAIT and QUIT each last for one Update, so Application.Quit runs on the second Update
	/// after QUIT_WAIT is set. END then does nothing.
	/// </summary>
	private enum SCENE_STATE
	{
		MAIN = 0,

		QUIT_WAIT,

		QUIT,

		END
	}

	/// <summary>
	/// This is static, so one switch covers every instance. When it is false, Update freezes the
	/// state machine, and each Show method and callback except AdfurikunIntersAdClose returns at
	/// once.
	/// </summary>
	public static bool canRequest = true;

	private SCENE_STATE sceneState = SCENE_STATE.MAIN;

	private bool initialized = false;

	[SerializeField] public AdfurikunUtility adfurikunUtilityObject;

	private void Update()
	{
		if (!canRequest)
		{
			return;
		}
		
		if (!initialized)
		{
			initialized = true;
		}

		switch (sceneState)
		{
			case SCENE_STATE.MAIN: {
					break;
				}

			case SCENE_STATE.QUIT_WAIT: {
					sceneState = SCENE_STATE.QUIT;
					break;
				}

			case SCENE_STATE.QUIT: {
					sceneState = SCENE_STATE.END;

					Application.Quit();

					break;
				}

			case SCENE_STATE.END: {
					break;
				}
		}
	}

	/// <summary>
	/// Shows the adfurikun banner ad.
	/// </summary>
	/// <param name="index">Index.</param>
	public void ShowAdfurikunBannerAd(int index, bool show)
	{
		if (!canRequest)
		{
			return;
		}

		// The DUMMY and DISABLE checks read the AdfurikunUtility singleton, but the actual request
		// goes to the serialized adfurikunUtilityObject field.
		if (AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DUMMY || AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DISABLE)
		{
			return ;
		}

		if (this.adfurikunUtilityObject != null)
		{
			if (show)
			{
				adfurikunUtilityObject.showBannerAd(index);
			}
			else
			{
				adfurikunUtilityObject.hideBannerAd(index);
			}
		}
	}

	/// <summary>
	/// Shows the adfurikun custom size ad.
	/// </summary>
	/// <param name="index">Index.</param>
	private void ShowAdfurikunCustomSizeAd(int index, bool show)
	{
		if (!canRequest)
		{
			return;
		}
		
		if (AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DUMMY || AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DISABLE)
		{
			return ;
		}

		if (this.adfurikunUtilityObject != null)
		{
			if (show)
			{
				adfurikunUtilityObject.showCustomSizeAd(index);
			}
			else
			{
				adfurikunUtilityObject.hideCustomSizeAd(index);
			}
		}
	}

	/// <summary>
	/// Shows the adfurikun inters ad.
	/// </summary>
	/// <param name="index">Index.</param>
	public bool ShowAdfurikunIntersAd(int index)
	{
		if (!canRequest)
		{
			return false;
		}

		if (AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DUMMY || AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DISABLE)
		{
			return false;							
		}

		// An offline device gets false and no request is made.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}

		if (this.adfurikunUtilityObject != null)
		{
			adfurikunUtilityObject.showIntersAd(gameObject, index);
		}

		// Returns the static flag as it stands after the request. This class never sets it, but
		// its close and not-displayed callbacks clear it.
		return AdfurikunUtility.isInterSticialActive;
	}

	/// <summary>
	/// Shows the adfurikun wall ad.
	/// </summary>
	private void ShowAdfurikunWallAd()
	{
		if (!canRequest)
		{
			return;
		}

		if (AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DUMMY || AdfurikunUtility.Instance.testMode == AdfurikunUtility.TestMode.DISABLE)
		{
			return ;
		}

		if (this.adfurikunUtilityObject != null)
		{
			adfurikunUtilityObject.showWallAd(gameObject);
		}
	}

	/// <summary>
	/// Adfurikuns the inters ad close callback.
	/// </summary>
	/// <param name="index">Index.</param>
	private void AdfurikunIntersAdCustomClose(int index)
	{
		if (!canRequest)
		{
			return;
		}

		// Only index 0 leads to quitting. Setting Time.timeScale to 0 freezes scaled time, but
		// Update keeps running, so the state machine still advances to Application.Quit.
		if (index == 0)
		{
			sceneState = SCENE_STATE.QUIT_WAIT;
			Time.timeScale = 0;
		}
	}

	private void AdfurikunIntersAdClose(int index)
	{
		AdfurikunUtility.isInterSticialActive = false;
		Casual.Advertisements.AdManager.Instance.inputGuardObject.SetActive(false);
	}

	private void AdfurikunIntersAdNotDisplayed(int index)
	{
		if (!canRequest)
		{
			return;
		}

		Debug.Log("[AdfurikunIntersAdNotDisplayed] index:" + index);
		AdfurikunUtility.isInterSticialActive = false;
		Casual.Advertisements.AdManager.Instance.inputGuardObject.SetActive(false);
	}
}
