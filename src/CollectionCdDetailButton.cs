/*
 * After a permitted click and the button sound, lets the linked CD entry store its music id and
 * open the detail popup.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Analytics;

public class CollectionCdDetailButton : SimpleBaseButton 
{
	public CdCollectionNodeContentsView cdCollectionNodeContentsView;

	public void OnCdDetail()
	{
		if (!CheckTransition(true))
			return;

		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		cdCollectionNodeContentsView.CreateCdDetail();
	}
}
