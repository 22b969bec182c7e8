/*
 * After the transition check and click sound, opens the news page in the browser, marks news as
 * read in user data and has the stage-select view update its new-news markers.
 */
using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Analytics;

/// <summary>ニュースのボタン</summary>
public class NewsButton : SimpleBaseButton
{
	public void OnClick()
	{
		// クリック可能かどうかの判定
		if (CheckTransition() == false) { return; }

		// SE再生
		SingletonBehaviour<SoundPlayManager>.Instance.PlayCommonButton();

		//ニュース一覧ページを開く
		Application.OpenURL("http://portal.example/_cms-resource_/info/infomation.html");

		UserData.IsCheckedNews = true;

		//画面のNewマークを消す
		SingletonBehaviour<StageSelectContentsView>.Instance.EnableNewNewsObjs();
	}
}
