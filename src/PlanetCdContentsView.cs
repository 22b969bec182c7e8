/*
 * One CD slot on a planet. Init fills the jacket, title, select button and full-combo stars from
 * the music master data, then locks or unlocks the slot by comparing the user's yell count with
 * the required count.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetCdContentsView : MonoBehaviour {
	
	// 見た目を更新する.
	public int musicId;
	public Image cdJacketImage;
	public Text cdTitleText;
	public CdSelectButton cdSelectButton;

	// 未解放情報
	public GameObject unlockYellObj;
	public Text unlockYellText;

	// 解放演出.
	public GameObject cdUnlockEffectObj;

	// 初期化.
	public void Init( int  stageId, int musicId, int yellPlanetMusicIdUnlockYell, bool isUnlockEffect ){
		// 音楽マスターデータを取得する.
		MusicMasterDataManager.MusicMasterData musicMasterData = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicMasterData( musicId );
		// With no master data for musicId nothing is changed, and musicId keeps its previous
		// value.
		if( musicMasterData != null ) {
			this.musicId = musicId;
			cdJacketImage.sprite = musicMasterData.GetJackectSprite();
			cdTitleText.text = musicMasterData.musicTitle;
			cdSelectButton.Init( stageId, musicId );
			//クリアフラグ更新
			cdFullcomboStarView.Init( musicId );

			// Without an unlockYellObj, the whole lock and unlock handling is skipped.
			if (unlockYellObj != null){
				// The slot unlocks once PutYellCount reaches the required count, so 10 required
				// and 10 put unlocks it.
				if( UserData.PutYellCount >= yellPlanetMusicIdUnlockYell ) {
					if( cdUnlockEffectObj != null ) {
						// The effect plays only when requested and while the lock object is still
						// active, meaning the slot was shown locked before this call, so it marks
						// the change to unlocked.
						if( isUnlockEffect && unlockYellObj.activeSelf ) {
							cdUnlockEffectObj.SetActive( true );
						}
					}

					unlockYellObj.SetActive( false );
					cdTitleText.gameObject.SetActive( true );
					cdSelectButton.SetInteractable( true );
				} else {
					// While locked, the title is hidden, the button is disabled, any effect is
					// stopped and the required yell count is shown.
					unlockYellObj.SetActive( true );
					cdTitleText.gameObject.SetActive( false );
					cdSelectButton.SetInteractable( false );
					if( cdUnlockEffectObj != null ) {
						cdUnlockEffectObj.SetActive( false );
					}

					// エールの必須数を表示
					unlockYellText.text = yellPlanetMusicIdUnlockYell.ToString();
				}
			}
		}
	}

	//フルコンボ情報の追加
	public CdFullcomboStarView cdFullcomboStarView;
}
