/*
 * Drives the sales reward-video panel. On start it shows the play section, picks one of four
 * characters at random with its description, and keeps the matching reward text key. Every half
 * second it shows either the play button or a preparing button, depending on whether a reward
 * video is ready. ShowMovie stops BGM and mutes effects, then succeeds at once in official mode or
 * waits for the ad manager's callbacks. Success restores effects volume and swaps in the reward
 * section and text. Failure restores effects volume, clears popups and restarts the sales BGM.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.PageFlow;
using Dortefen.Sound;
using Dortefen.Localize;

/// <summary>セールムービー画面挙動制御</summary>
public class SalesMovieContentsView : SingletonBehaviour<SalesMovieContentsView>
{
	/// <summary>
	/// Seconds between ad-readiness checks in Update.
	/// </summary>
	private const float updateProcessInterval = 0.5f;
	public Image characterImage;
	public Text salesDescriptionText;
	public GameObject[] playMovieViewObjs;
	public GameObject[] movieRewardViewObjs;
	public GameObject playMovieButton;
	public GameObject preparationMovieButton;

	public Sprite teranakaCharacterSprite;
	public Sprite onoCharacterSprite;
	public Sprite shutoCharacterSprite;
	public Sprite yagiCharacterSprite;

	// 広告バージョンごとにローカライズキーが異なる
	private string targetMovieRewardLocalizeKey;

	// 動画が再生できるかの監視処理の時間管理
	private float updateProcessTime;

	void Start()
	{
		Init();
	}

	void Update()
	{
		// 強制オープンの場合は処理を行わない
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == true) { return; }

		// Subtracting the interval instead of resetting to zero keeps leftover time, so checks
		// stay on a 0.5 s grid; a 0.6 s frame leaves 0.1 s toward the next check.
		updateProcessTime += Time.deltaTime;
		if (updateProcessTime >= updateProcessInterval)
		{
			updateProcessTime -= updateProcessInterval;
			SetPlayMovieButton();
		}
	}

	public void Init()
	{
		// 動画リワード再生パートを見せて、動画リワード結果報酬部分は隠す
		foreach (var a in playMovieViewObjs) { a.SetActive(true); }
		foreach (var a in movieRewardViewObjs) { a.SetActive(false); }

		SetPlayMovieButton();

		// キャラクターをランダムでセットする
		var random = Random.Range(0, 4);
		// Random.Range with int bounds excludes the upper bound, so random is 0 to 3 and exactly
		// one case below matches.
		Sprite spriteData = null;
		string locaizeKey = string.Empty;
		// Official mode selects the official variants of both the description key and the reward
		// key.
		var isOfficial = SingletonBehaviour<DebugManager>.Instance.IsOfficialMode();
		switch (random)
		{
			case 0:
				spriteData = teranakaCharacterSprite;
				locaizeKey = isOfficial == false ? "sales_movie_description1" : "sales_movie_official_description1";
				targetMovieRewardLocalizeKey = isOfficial == false ? "sales_movie_reward1" : "sales_movie_official_reward1";
				break;

			case 1:
				spriteData = onoCharacterSprite;
				locaizeKey = isOfficial == false ? "sales_movie_description2" : "sales_movie_official_description2";
				targetMovieRewardLocalizeKey = isOfficial == false ? "sales_movie_reward2" : "sales_movie_official_reward2";
				break;

			case 2:
				spriteData = shutoCharacterSprite;
				locaizeKey = isOfficial == false ? "sales_movie_description3" : "sales_movie_official_description3";
				targetMovieRewardLocalizeKey = isOfficial == false ? "sales_movie_reward3" : "sales_movie_official_reward3";
				break;

			case 3:
				spriteData = yagiCharacterSprite;
				locaizeKey = isOfficial == false ? "sales_movie_description4" : "sales_movie_official_description4";
				targetMovieRewardLocalizeKey = isOfficial == false ? "sales_movie_reward4" : "sales_movie_official_reward4";
				break;

			default: break;
		}
		characterImage.sprite = spriteData;
		salesDescriptionText.text = Localization.Get(locaizeKey);
	}

	private void ChangeMovieRewardView()
	{
		// 動画リワード再生パートを隠して、動画リワード結果報酬部分は見せる
		foreach (var a in playMovieViewObjs) { a.SetActive(false); }
		foreach (var a in movieRewardViewObjs) { a.SetActive(true); }

		// Uses the key stored by Init, so Init must have run before playback succeeds.
		salesDescriptionText.text = Localization.Get(targetMovieRewardLocalizeKey);
	}

	// 再生
	public void ShowMovie()
	{
		// BGMを止める
		SoundManager.Instance.StopBGM();
		// このBGMが流れている時にオリジナルSEを再生させないために音量をゼロにしておく
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume(0);

		// 強制オープンモードの場合
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == true)
		{
			// 動画リワード再生が成功した
			PlayingMovieSuccess();
		}
		// 通常時
		else
		{
			// Both callbacks restore the effects volume that was set to zero above.
			Casual.Advertisements.AdManager.Instance.ShowMovieAd(
				() =>
				{
					// 動画リワード再生が成功した
					PlayingMovieSuccess();
				},
				() =>
				{
					// 動画リワード再生が失敗した
					PlayingMovieFailed();
				}
			);
		}
	}

	// 動画再生が成功していた場合
	public void PlayingMovieSuccess()
	{
		// 再生したのでSEの音量を戻す
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume(UserData.seVolume);

		// 動画リワードの報酬が再生されている想定
		ChangeMovieRewardView();
	}

	// 動画再生が失敗してしまっている場合(または動画リワード結果から見えるOKボタンを押した場合)
	public void PlayingMovieFailed()
	{
		// 再生をやめたのでSEの音量を戻す
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume(UserData.seVolume);

		// Closes every popup and restarts the sales BGM that ShowMovie stopped.
		PopupManager.ClearPopup(); // クリア
		SingletonBehaviour<SalesContentsView>.Instance.PlaySalesBgm();
	}

	private void SetPlayMovieButton()
	{
		bool isActive;
		// 強制オープンモードの場合
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == true)
		{
			// 動画は表示する
			isActive = true;
		}
		// 通常時
		else
		{
			// 動画の用意ができているか
			isActive = Casual.Advertisements.AdManager.Instance.IsPreparedMovieReward();
		}

		// The two buttons are always set opposite, so exactly one is visible.
		playMovieButton.SetActive(isActive);
		preparationMovieButton.SetActive(!isActive);
	}
}
