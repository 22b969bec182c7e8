/*
 * After the transition check and click sound, logs a link event tagged with the current stage ID,
 * then has the community manager open the official community.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Analytics;

/// <summary>コミュニティーのボタン</summary>
public class CommunityButton : SimpleBaseButton
{
	public void OnCommunity()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		// 統計情報タグ
		SimpleGoogleAnalytics.Instance.TrackEvent("Link", UserData.NowStageID.ToString(), "Community", 0);

		// コミュニティを開く
		SingletonBehaviour<LobiCommunityManager>.Instance.OpenOfficialCommunity();
	}
}
