/*
 * Counts permitted taps on a character. Taps 1 to 19 play the common button sound, the 20th swaps
 * in donSprite and plays se_don, and later taps keep playing se_don. Each tap switches the tween
 * off and on again.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Sound;

public class CollectionCharaEmotionButton : SimpleBaseButton 
{
	private const int DonCount = 20;

	public UnityEngine.UI.Image charaImage;
	public uTools.uTweener tween;
	public Sprite donSprite;

	int tapCount;

	public void OnEmotion()
	{
		if (!CheckTransition(true))
			return;


		tapCount++;

		if (tapCount == DonCount)
		{
			SoundManager.Instance.PlaySE("se_don");
			charaImage.sprite = donSprite;
		}
		else if (tapCount > DonCount)
		{
			SoundManager.Instance.PlaySE("se_don");
		}
		else
		{
			SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();
		}

		tween.enabled = false;
		tween.enabled = true;
	}
}
