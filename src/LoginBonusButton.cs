using UnityEngine;

/// <summary>
/// ログインボーナスボタン
/// </summary>
public class LoginBonusButton : ButtonPopupCloseAnimation
{
	/// <summary>
	/// ルーレットスタート
	/// </summary>
	public void OnStartSlot()
	{
		// トランジションチェック
		if (!CheckTransition(true, 0f)) return;

		// ルーレットスタート
		LoginBonusContentsView.Instance.StartSlot();
	}

	/// <summary>
	/// ムービー再生
	/// </summary>
	public void OnShowMovie()
	{
		// トランジションチェック
		if (!CheckTransition(true, 0f)) return;

		// UI音.
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		// ムービー再生.
		LoginBonusContentsView.Instance.ShowMovie();
	}

	/// <summary>
	/// ムービー報酬獲得
	/// </summary>
	public void OnMovieReward()
	{
		// トランジションチェック
		if (!CheckTransition(true, 0f)) return;

		// UI音.
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		// ルーレット再スタート.
		LoginBonusContentsView.Instance.RestartSlot();
	}

	/// <summary>
	/// Closing goes through the base close animation with fixed flags.
	/// </summary>
	public void Close()
	{
		base.OnClose(false, true, false);
	}
}
