/*
 * Drives the login bonus panel. Init resets the buttons and flags. StartSlot runs the first
 * roulette through LoginBonusSlotManager and grants yell and star pieces, then records the claim
 * time. ShowMovie plays a rewarded video; if it succeeds, RestartSlot runs one extra spin that
 * grants yell only. Update polls ad readiness while the panel waits after a spin, and
 * SetPlayMovieButton swaps between the play and preparation buttons. Init must run before
 * StartSlot, because StartSlot records the claim time that Init stores.
 */
using UnityEngine.Events;
using System;
using UnityEngine;
using UnityEngine.UI;
using Casual.Advertisements;
using Dortefen.Sound;
using Dortefen.PageFlow;

public class LoginBonusContentsView : SingletonBehaviour<LoginBonusContentsView>
{
	private const float updateProcessInterval = 0.5f;

	/// <summary>
	/// ムービー再生ボタン
	/// </summary>
	public GameObject movieRewardButtons = null;

	/// <summary>
	/// スターのかけらオブジェクト
	/// </summary>
	public GameObject starPieceObj = null;

	public Button startSlotButton = null;
	public Button okButton = null;
	public Button playMovieButton = null;
	public Button preparationMovieButton = null;

	/// <summary>
	/// エール演出をエールの値段表記と合わせるため遅らせる
	/// </summary>
	private const float YellCountupEffectDelayTime = 0.5f;

	float updateProcessTime = 0.0f;
	DateTime loginBonusCheckDateTime;
	bool isFinishSlot = false;
	/// <summary>
	/// RestartSlot sets this to false, so the video offer is not polled or shown again after the
	/// extra spin.
	/// </summary>
	bool isEnableMovieButtons = true;


	void Update()
	{
		// ルーレット終了 && ムービーボタン有効 && 公式モードでないならばムービーボタンをチェック
		if (isFinishSlot && isEnableMovieButtons && SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() == false)
		{

			// Subtracting the interval instead of resetting to zero keeps the leftover time: with
			// a 0.5 s interval and a frame ending at 0.53 s, the next check comes 0.47 s later.
			updateProcessTime += Time.deltaTime;
			if (updateProcessTime >= updateProcessInterval)
			{
				updateProcessTime -= updateProcessInterval;

				SetPlayMovieButton();
			}
		}
	}

	public void Init(DateTime loginBonusCheckDateTime)
	{
		this.loginBonusCheckDateTime = loginBonusCheckDateTime;

		isFinishSlot = false;
		isEnableMovieButtons = true;
		okButton.interactable = false;
		playMovieButton.gameObject.SetActive(true);
		playMovieButton.interactable = false;
		preparationMovieButton.gameObject.SetActive(false);

		movieRewardButtons.SetActive(!SingletonBehaviour<DebugManager>.Instance.IsOfficialMode());	// 公式モードではムービーボタンは表示させない
		starPieceObj.SetActive(false);			// ルーレット終了後に表示させる

		SingletonBehaviour<LoginBonusSlotManager>.Instance.Init();
	}

	public void StartSlot()
	{
		startSlotButton.gameObject.SetActive(false);

		// ルーレットスタート
		SingletonBehaviour<LoginBonusSlotManager>.Instance.StartSlot((int yell) =>
		{
			FinishSlot(yell);

			//----- スター★のもの入れ.
			UserData.StarPieceCount += MainGameConst.LoginBonusRewardStarPieceCnt;
			//----- エール増やす.
			UserData.YellCount += yell;
			//----- エール盛り上げ演出.
			CoroutineCommon.CallWaitForSeconds(YellCountupEffectDelayTime, () =>
			{
				SingletonBehaviour<StageSelectContentsView>.Instance.YellCountEffect();
			});

			starPieceObj.SetActive(true);

			// Stores the time passed to Init, not the current time, as the last claim; only the
			// first spin writes it.
			UserData.LastLoginBonusGetTime = loginBonusCheckDateTime;
			SetPlayMovieButton();

			// 新ストーリーボスのOn/Offを更新する
			SingletonBehaviour<UfoController>.Instance.EnableNewStoryObjs();
		}, 0f);
	}

	/// <summary>
	/// Runs after a successful video. It waits 1 s before spinning and adds yell, but grants no
	/// star pieces and records no new claim time. The OK button stays locked until FinishSlot.
	/// </summary>
	public void RestartSlot()
	{
		isEnableMovieButtons = false;

		okButton.interactable = false;
		playMovieButton.gameObject.SetActive(false);
		preparationMovieButton.gameObject.SetActive(false);

		SingletonBehaviour<LoginBonusSlotManager>.Instance.StartSlot((int yell) =>
		{
			//----- エール増やす.
			UserData.YellCount += yell;
			//----- エール盛り上げ演出.
			CoroutineCommon.CallWaitForSeconds(YellCountupEffectDelayTime, () =>
			{
				SingletonBehaviour<StageSelectContentsView>.Instance.YellCountEffect();
			});

			// isFinishSlot becomes true here, but isEnableMovieButtons is already false, so Update
			// no longer brings the video buttons back.
			FinishSlot(yell);

		}, 1f);
	}

	private void FinishSlot(int yell)
	{
		okButton.interactable = true;
		isFinishSlot = true;
	}

	public void ShowMovie()
	{
		// BGM停止.
		Dortefen.Sound.SoundManager.Instance.StopBGM();
		// SE音量OFF.
		SingletonBehaviour<SoundPlayManager>.Instance.SetSeVolume(0f);

		// Hides the previous win effect before the video, so the restarted spin starts without it.
		SingletonBehaviour<LoginBonusSlotManager>.Instance.RestartInit();

		starPieceObj.SetActive(false);

		//----- 動画広告再生
		AdManager.Instance.ShowMovieAd(
			() =>
			{
				PlayingMovieSuccess();
			},
			() =>
			{
				PlayingMovieFailed();
			});
	}

	/// <summary>
	/// 動画　成功
	/// </summary>
	private void PlayingMovieSuccess()
	{
		//-----　SE音量ON.
		SoundPlayManager.Instance.SetSeVolume(UserData.seVolume);

		// ルーレット再スタート.
		RestartSlot();

		// BGM開始.
		SoundManager.Instance.PlayBGMFadeOutIn("bgm_select", 0f, true, 0f, true);
	}

	/// <summary>
	/// 動画　失敗
	/// </summary>
	private void PlayingMovieFailed()
	{
		//-----　SE音量ON.
		SoundPlayManager.Instance.SetSeVolume(UserData.seVolume);

		// On failure no extra spin runs; the popup stack is cleared instead.
		PopupManager.ClearPopup();

		// BGM開始.
		SoundManager.Instance.PlayBGMFadeOutIn("bgm_select", 0f, true, 0f, true);
	}

	private void SetPlayMovieButton()
	{
		// Update polls this every 0.5 s. A ready ad shows an enabled play button; otherwise the
		// preparation button replaces it.
		bool isPrepared = AdManager.Instance.IsPreparedMovieReward();
		playMovieButton.gameObject.SetActive(isPrepared);
		playMovieButton.interactable = isPrepared;
		preparationMovieButton.gameObject.SetActive(!isPrepared);
	}


	public void OnCloseAfterEvent()
	{
		StageSelectContentsView.Instance.CheckTutorialStageRelease();
	}
}
