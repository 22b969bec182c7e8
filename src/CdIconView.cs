/*
 * Sets up a CD icon from a music id, a rarity and a sign state: jacket, rarity frame, optional
 * sign sprite, sign-get tweens and one effect per rarity. The sign object, tweens and effects are
 * reset on each call, so Init can be called again on the same icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class CdIconView : MonoBehaviour 
{
	public Image cdJacketImage;
	public Image cdRarityFrameImage;
	public GameObject signedObject;
	public Image signedImage;
	public uTools.uTweener[] getSignAnimations;
	public GameObject[] frameEffects;

	public void Init(int musicId, int rarityIndex, bool isSignedCd, int signIndex = 0, bool isPlayGetSignAnimation = false)
	{
		MusicMasterDataManager.MusicMasterData musicMasetrData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData(musicId);
		// An unknown id leaves the previous jacket sprite in place.
		if (musicMasetrData != null)
		{
			cdJacketImage.sprite = musicMasetrData.GetJackectSprite();
		}
		cdRarityFrameImage.sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetCdRarityFrameSprite(rarityIndex);

		signedObject.SetActive(isSignedCd);
		if(isSignedCd)
		{
			signedImage.sprite = SingletonBehaviour<ResourceDataManager>.Instance.GetSignSprite(signIndex);
		}

		foreach(var tween in getSignAnimations)
		{
			tween.enabled = false;
			if(isPlayGetSignAnimation)
			{
				tween.enabled = true;
			}
		}

		foreach(var effect in frameEffects)
		{
			if(effect != null)
				effect.SetActive(false);
		}

		// The effect whose index equals rarityIndex is the one shown. For example, rarityIndex 2
		// turns on frameEffects[2] only, and an out-of-range index shows none.
		for(int i = 0; i < frameEffects.Length; ++i)
		{
			// Null slots are skipped here and above, so the array may have gaps for rarities
			// without an effect.
			if(frameEffects[i] == null)
				continue;

			if(i == rarityIndex)
			{
				frameEffects[i].SetActive(true);
			}
		}
	}
}
