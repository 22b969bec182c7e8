/*
 * Fills the sales report popup with the earned amount and a randomly chosen character sprite, and
 * plays a cash sound. When the popup closes, it tells the stage select view to play its yell-count
 * effect and check the login bonus.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SalesReportContentsView : SingletonBehaviour<SalesReportContentsView>
{
	public UnityEngine.UI.Text salesPriceText;
	public Image characterImage;
	public Sprite[] viewTargetCharacterSprites;
	public void Init(int salesPrice)
	{
		this.salesPriceText.text = salesPrice.ToString();
		// The integer overload excludes the maximum, so the index runs from 0 to Length - 1.
		int spriteIndex = UnityEngine.Random.Range(0, this.viewTargetCharacterSprites.Length);
		this.characterImage.sprite = this.viewTargetCharacterSprites[spriteIndex];
		Dortefen.Sound.SoundManager.Instance.PlaySE("se_cash", false);
	}
	public void OnCloseAfterEvent()
	{
		SingletonBehaviour<StageSelectContentsView>.Instance.YellCountEffect();
		SingletonBehaviour<StageSelectContentsView>.Instance.CheckLoginBonus();
	}
}
