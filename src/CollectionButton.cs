/*
 * Handles the collection screen's tab buttons and an external link button. Each handler first
 * calls CheckTransition(true) and returns with no effect if it fails. Otherwise it plays the
 * common button sound before acting. The tab handlers switch which group the
 * CollectionContentsView singleton shows.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class CollectionButton : SimpleBaseButton
{
	public void OnCdCollectionTabClick()
	{
		if (!CheckTransition(true))
			return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		SingletonBehaviour<CollectionContentsView>.Instance.SetActiveCdCollectionObjs ();
	}

	public void OnAchievementTabClick()
	{
		if (!CheckTransition(true))
			return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		SingletonBehaviour<CollectionContentsView>.Instance.SetActiveAchievementObjs ();
	}

	public void OnDictionaryTabClick()
	{
		if (!CheckTransition(true))
			return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		SingletonBehaviour<CollectionContentsView>.Instance.SetActiveDictionaryObjs ();
	}

	public void OnOpenSelrilixOfficialUrl()
	{
		if (!CheckTransition(true))
			return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		// The event is logged with an empty label before the browser is opened.
		SimpleGoogleAnalytics.Instance.TrackEvent("PR", string.Empty, "Introduction");
		Application.OpenURL("http://band-official.example/");
	}
}
