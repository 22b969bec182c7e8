/*
 * Shows the selected music's title and turns the three tap guide images on or off by changing only
 * their alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameContentsView : SingletonBehaviour<MainGameContentsView> {

	const float TapImageActiveAlpha = 0.2509804f;

	public Text musicTitleText;
	public Image leftTapImage;
	public Image rightTapImage;
	public Image bottomTapImage;

	/// <summary>
	/// Looks up the master data for the music id and uses its title.
	/// </summary>
	public void Init (int musicId) {
		MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData (musicId);
		SetMusicTitleText (musicMasterData.musicTitle);
	}

	public void SetMusicTitleText (string text) {
		musicTitleText.text = text;
	}

	public void SetActiveTapImage (bool enable) {
		// Enabled images get a partial alpha and disabled ones are fully transparent. Color is a
		// struct, so each image's color is copied, its alpha changed, and the copy assigned back,
		// which keeps the RGB.
		float alpha = enable ? TapImageActiveAlpha : 0f;
		Color color = leftTapImage.color;
		color.a = alpha;
		leftTapImage.color = color;
		
		color = rightTapImage.color;
		color.a = alpha;
		rightTapImage.color = color;
		
		color = bottomTapImage.color;
		color.a = alpha;
		bottomTapImage.color = color;
	}
}
