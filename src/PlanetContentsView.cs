/*
 * One planet in the stage-select scroll. Init fills its image, name, lock state and CD slots from
 * the stage master data, and Update plays centering tweens as the scroll selector's page reaches
 * or leaves the planet. The planet's page is stageId - 1, and stages up to UserData.NowStageID
 * count as released. FesEventController uses SetActiveFesBaloon and SetFesTime to show the
 * festival countdown.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using uTools;

public class PlanetContentsView : MonoBehaviour {
	[Header("Settings")]
	//StageMasterData Id
	public int stageId;

	[Header("Contents")]
	//Contentsの見た目を更新する
	public Image planetImage;
	public Text planetNameText;
	public PlanetCdContentsView[] planetCdContentsViews;
	public GameObject wayObject;
	public PlanetUnlockButton planetUnlockButton;
	public GameObject planetLockObj;
	public Text planetReleaseYellText;
    public GameObject fesBaseObj;
	public Text fesTimeText;

	// スクロール位置を取得する.
	public ScrollSnapSelector scrollSnapSelector;
	public uTweener toCenterTween;
	public uTweener toSideTween;
	public Button selectButton;

    private bool isFirst;
    private bool isCenter;

	// stageIdから0始まりのindexのNumberを取得する.
	private int sortIndex {
		get {
			// stageId 1 maps to scroll page 0.
			return this.stageId - 1;
		}
	}

    void Update()
    {
        // Entering this planet's page enables toCenterTween once and leaving it enables
        // toSideTween once. isCenter remembers which side was last handled, so the tweens are not
        // re-enabled every frame.
        if (scrollSnapSelector.vIndex == this.sortIndex)
        {
            if (!isFirst || !isCenter)
            {
                // Unreleased planets still update isCenter but never tween.
                if(IsReleasedStage())
                {
                    toCenterTween.enabled = true;
                }
                isCenter = true;
                isFirst=true;
            }
        }
        else
        {
            if (isCenter)
            {
                if (IsReleasedStage())
                {
                    toSideTween.enabled = true;
                }
                isCenter = false;
                isFirst=true;
            }
        }
	}

	//初期化
	public void Init(){
		StageMasterDataManager.StageMasterData stageMasterData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(this.stageId);

		planetImage.sprite = stageMasterData.GetStagePlanetSprite();
		planetNameText.text = stageMasterData.stageTitle;

		//表示ステージによって色々切り替え
		if(stageId==UserData.NowStageID+1){
			// Only the planet right after the reached stage shows the lock, its release yell count
			// and the unlock button. With NowStageID 3, that is stage 4.
			planetLockObj.SetActive(true);
			planetReleaseYellText.text=stageMasterData.GetReleaseYell().ToString();
			planetUnlockButton.Init(this.stageId);
		}else{
			planetLockObj.SetActive(false);
			//すでに開放している最終ステージの場合はイベント解説ボタンをセットする
			int stageMax=StageMasterDataManager.stageMasterData.Length;
			// The last stage, once released, also initializes YellPlanetContentsView with this
			// planet.
			if(stageMax==this.stageId && IsReleasedStage()){
				SingletonBehaviour<YellPlanetContentsView>.Instance.Init(this.stageId,this);
			}
		}

		//CD情報　update
		this.InitCds();
	}

    //CD情報を更新
    public void InitCds(bool isUnlockEffect=false){
        StageMasterDataManager.StageMasterData stageMasterData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(this.stageId);

		//CD情報の更新
		for( int i = 0 ; i < planetCdContentsViews.Length ; i++ ) {
			// Only the first min(view count, targetMusicIds length) CD views are filled, and extra
			// views keep their previous state. Unlock yell counts are read at the same index as
			// targetMusicIds.
			if( i < stageMasterData.targetMusicIds.Length ) {
				PlanetCdContentsView planetCdContentsView = planetCdContentsViews[ i ];
				planetCdContentsView.Init( this.stageId, stageMasterData.targetMusicIds[ i ], stageMasterData.GetYellPlanetMusicIdUnlockYells()[ i ], isUnlockEffect );
			}
		}
	}

	// リリースしているStageかどうかを判定する.
	private bool IsReleasedStage() {
		// Stages numbered up to NowStageID count as released.
		return this.stageId <= UserData.NowStageID;
	}


	public void SetActiveWayObject(bool enable){
		this.wayObject.SetActive(enable);
	}

	// scrollの位置を中心に持ってくる.
	public void ScrollCenter() {
		// Only vIndex is set here, and no SetPosition call is made.
		this.scrollSnapSelector.vIndex = this.sortIndex;
	}

	// 各キャラクターに設定した値(0, 1, 2, 3, ...)を返す.
	private int GetCharacterNumber() {
		return sortIndex;
	}


    public void SetFesTime(TimeSpan fesTime)
    {
		fesTimeText.text = TimeUtil.ToHHmmssFormatString( fesTime );
    }

    public void SetActiveFesBaloon(bool enable)
    {
        fesBaseObj.SetActive(enable);
    }
}
