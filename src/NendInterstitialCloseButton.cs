using UnityEngine;
using Dortefen.PageFlow;

public class NendInterstitialCloseButton : SimpleBaseButton
{		
	/// <summary>
	/// Hides both the interstitial banner and its window through the manager.
	/// </summary>
	public void OnClick()
	{
		SingletonBehaviour<NendAdManager>.Instance.HideInterstitial();
	}
}
