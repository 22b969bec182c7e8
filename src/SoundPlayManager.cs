using UnityEngine;
using Dortefen.Sound;
/// <summary>
/// サウンド再生の分類管理。
/// </summary>
public class SoundPlayManager : SingletonBehaviour<SoundPlayManager> {

	/// <summary>
	/// BGMボリュームスライダーの変更値を反映する。
	/// </summary>
	/// <param name="volume"> ボリュームスライダーの値。 </param>
	public void SetBgmVolume( float volume ) {
		// The slider value is passed straight through with no range check.
		SoundManager.Instance.SetVolumeBGM( volume );
	}

	/// <summary>
	/// SEボリュームスライダーの変更値を反映する。
	/// </summary>
	/// <param name="volume"> ボリュームスライダーの値。 </param>
	public void SetSeVolume( float volume ) {
        SoundManager.Instance.SetVolumeSE(volume);
	}
	
    /// <summary>
    /// パーフェクト判定
    /// </summary>
    public void PlaySePerfect()
    {
    }

    /// <summary>
    /// ミス判定
    /// </summary>
    public void PlaySeMiss()
    {
    }

    /// <summary>
    /// シーン遷移ボタンクリック時のSE
    /// </summary>
    public void PlayCommonButton()
    {
        // SE keys are names the sound system must know; PlayCancelButton and PlayPopupClose share
        // the same key.
        SoundManager.Instance.PlaySE("se_enter");
    }

    /// <summary>
    /// キャンセルボタン
    /// </summary>
    public void PlayCancelButton()
    {
        SoundManager.Instance.PlaySE("se_cancel");
    }

    /// <summary>
    /// ポップアップ閉じるボタン
    /// </summary>
    public void PlayPopupClose()
    {
        SoundManager.Instance.PlaySE("se_cancel");
    }

    /// <summary>
    /// ストーリー文字クリック時のSE
    /// </summary>
    public void PlaySeMoji()
    {
        SoundManager.Instance.PlaySE( "se_click" );
    }

    /// <summary>
    /// Empty like the judgment SE methods; callers get no sound.
    /// </summary>
    public void PlaySeShake()
    {
    }
}
