/*
 * Collects every PlanetContentsView under the scroll content, initializes them, hides planets not
 * yet reachable, sizes the vertical scroll to the reachable pages and restores the saved
 * selection. On scroll changes it saves the selected stage, plays the scroll sound for released
 * stages and shows the yell tutorial once on the last stage. Init rebuilds planetContentsViewList,
 * and other views such as FesEventController read it.
 */
using UnityEngine;
using System.Collections.Generic;
using Dortefen.Sound;
using Dortefen.PageFlow;

public class PlanetContentsViewManager : SingletonBehaviour<PlanetContentsViewManager> {

	//Planetが格納されている子オブジェクトを取得するため
	public Transform scrollViewContent;
	//スクロール位置　計算用
	public ScrollSnapSelector scrollSnapSelector;
	//ステージのPlanetContentsView
	public List<PlanetContentsView> planetContentsViewList;

	//初期化
	public void Init() {
		this.planetContentsViewList = new List<PlanetContentsView>();
		// Planets come from scrollViewContent's children in hierarchy order, and
		// GetComponentsInChildren skips inactive ones.
		PlanetContentsView[] planetContentsList = scrollViewContent.GetComponentsInChildren<PlanetContentsView>();
		for( int i = 0 ; i < planetContentsList.Length ; i++ ) {
			// reverseI counts from the end of that order: with 10 planets, i 0 gives 10 and i 9
			// gives 1.
			int reverseI = planetContentsList.Length - i;
			PlanetContentsView planetContentsView = planetContentsList[ i ];
			planetContentsView.Init();

			//最後のPlanetだけ、WAYの表示を切る
			if(reverseI==1){
				// reverseI 1 is the last planet found, and its way object is hidden.
				planetContentsView.SetActiveWayObject(false);
			}
			this.planetContentsViewList.Add( planetContentsView );

            // ステージ未開放のPlanetを非表示にする
			if (reverseI > UserData.NowStageID + 1){
				// Each planet is initialized before this check. Planets whose reverseI exceeds
				// NowStageID + 1 are then deactivated, so with 10 planets and NowStageID 3, i 0 to
				// 5 are hidden and the last 4 stay.
				planetContentsView.gameObject.SetActive( false );
			}
		}

		//全てのオブジェクトを生成してから、ScrollSnapSelectorに値を代入する
		//v.0.9.0で修正：ステージクリア状態にかかわらず次のステージのplanetを表示する
        int displayPagesTotal=(UserData.NowStageID >= StageMasterDataManager.stageMasterData.Length) ? UserData.NowStageID : UserData.NowStageID+1;
        // There is one page per reached stage plus the next one, capped at the stage count once
        // all stages are reached. 10 stages with NowStageID 3 give 4 pages, and NowStageID 10
        // gives 10.
        scrollSnapSelector.verticalPages=displayPagesTotal;

        //ステージ一覧のスクロール位置を調整する.
        //菜単からのスクロール位置のリセット.
        scrollSnapSelector.vIndex = UserData.selectStageId - 1;
		// The saved selection is restored without animation, after the page count is set.
		scrollSnapSelector.NonSmoothSetPosition();

		CheckTutorialYell();
	}

	//指定したstageIdに該当するplanetContentsViewを返す。
	//プレイ終了直後のplanet更新Viewに便利
	public PlanetContentsView GetPlanetContentsView(int stageId){
		PlanetContentsView res=null;
		foreach(PlanetContentsView p in this.planetContentsViewList){
			if(p.stageId==stageId) {
				res = p;
				break;
			}
		}
		// Returns null when no planet in the list has that stageId.
		return res;
	}

	/// <summary>
	/// Work happens only when the page differs from selectStageId, so repeated events on the same
	/// page do nothing.
	/// </summary>
	public void OnScrollValueChange() {
		// スクロールの値が変化した場合.

		int nowSelectStageId = scrollSnapSelector.vIndex + 1;
		// 前回の値と比較する.
		if (UserData.selectStageId != nowSelectStageId) {
			// 値が変わった場合は, クラス内の変数と,
			// ユーザーデータを上書きする.

			// クラス内の変数を上書き.
			UserData.selectStageId = nowSelectStageId;

			// ユーザーストレージに保存先を上書き.
			SaveDataManager.SaveSelectStageId(nowSelectStageId);

            //選手した惑星が解放されている場合
            if (nowSelectStageId <= UserData.NowStageID)
            {
                //スクロール音
                SoundManager.Instance.StopSE("se_ufo", false);
                // Stopping se_ufo first lets each page change restart it. The sound plays only for
                // released stages.
                SoundManager.Instance.PlaySE("se_ufo", false);
            }

			// チュートリアル表示判定.
			CheckTutorialYell();
		}
	}

	#region エール横スキン取扱説明画面チュートリアル.
	private void CheckTutorialYell(){
		// 最終ステージかを確認する.
		int stageMax = StageMasterDataManager.stageMasterData.Length;
		// The tutorial popup shows at most once, only while the last stage is both selected and
		// the reached stage, and never while the debug skip flag is set.
		if ((stageMax == UserData.selectStageId) && (stageMax == UserData.NowStageID)) {
			// 最終ステージで、前回見に来た情報が無い場合.
			if (!UserData.TutorialYellSelect && !SingletonBehaviour<DebugManager>.Instance.isSkipTutorial){
				// 説明画面を表示する.
				PopupManager.CreatePopup( "UI_Popup_Tutorial_Yell", false );
				// 1回見たので、flagを上げておく.
				UserData.TutorialYellSelect = true;
			}
		}
	}
	#endregion
}
