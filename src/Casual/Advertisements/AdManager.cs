using System;
using UnityEngine;

namespace Casual.Advertisements
{
	/// <summary>
	/// The ads of the game: footer banner, rectangle and interstitial through nend, the rewarded
	/// movie through Adfurikun. Nothing is asked for while CanRequest is false.
	/// </summary>
	public class AdManager : SingletonBehaviour<AdManager>
	{
		public enum AdType
		{
			Footer,
			Rectangle,
			Interstitial,
		}

		private const string MovieRewardObjectName = "AdfurikunMovieRewardUtility";

		/// <summary>Blocks input while a full-screen ad shows.</summary>
		public GameObject inputGuardObject;

		public bool CanRequest { get; set; }

		public void Init()
		{
			if (inputGuardObject != null)
			{
				inputGuardObject.SetActive(false);
			}
		}

		public void EnableAd(AdType adType)
		{
			SetAdVisible(adType, true);
		}

		public void DisableAd(AdType adType)
		{
			SetAdVisible(adType, false);
		}

		private void SetAdVisible(AdType adType, bool isVisible)
		{
			NendAdManager nendAdManager = SingletonBehaviour<NendAdManager>.Instance;
			if (!CanRequest || nendAdManager == null)
			{
				return;
			}
			switch (adType)
			{
			case AdType.Footer:
				if (isVisible) nendAdManager.ShowBanner(); else nendAdManager.HideBanner();
				break;
			case AdType.Rectangle:
				if (isVisible) nendAdManager.ShowRectangle(); else nendAdManager.HideRectangle();
				break;
			case AdType.Interstitial:
				if (isVisible) nendAdManager.ShowInterstitial(); else nendAdManager.HideInterstitial();
				break;
			}
		}

		/// <summary>
		/// Plays the rewarded movie: onSucceeded when it was watched to the end, onFailed when it
		/// failed, or at once when no movie may be asked for.
		/// </summary>
		public void ShowMovieAd(Action onSucceeded, Action onFailed)
		{
			if (!CanRequest)
			{
				onFailed();
				return;
			}
			SingletonBehaviour<AdfurikunMovieController>.Instance.PlayAdMovie(() => onSucceeded(), () => onFailed());
		}

		public bool IsPreparedMovieReward()
		{
			if (!CanRequest)
			{
				return false;
			}
			GameObject movieRewardObject = GameObject.Find(MovieRewardObjectName);
			return movieRewardObject != null && movieRewardObject.GetComponent<AdfurikunMovieRewardUtility>().isPreparedMovieReward();
		}
	}
}
