/*
 * Builds the memory select screen with an interview tab and a story tab. Start fills the interview
 * list from InterviewStoryMemoryDataManager and the story list from completed story memories. The
 * two SetActive methods switch which tab's objects are shown and which tab button can be pressed.
 * After an unlock, RefreshUnlockStorys updates the star piece count and the lock state of the
 * interview story nodes already created.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Localize;


public class MemorySelectContentsView : SingletonBehaviour<MemorySelectContentsView> {
	[SerializeField]
	private GameObject storyScenarioNodePrefab;
	[SerializeField]
	private GameObject storyStaffrollNodePrefab;
	[SerializeField]
	private GameObject storyScrollViewContentObject;

	[SerializeField]
	private Text starPieceCountText;

    // インタビュー
    [SerializeField]
    private GameObject interviewHeaderNodePrefab;
    [SerializeField]
    private GameObject interviewScenarioNodePrefab;
    [SerializeField]
    private GameObject interviewComingSoonNodePrefab;
    [SerializeField]
    private GameObject interviewHeaderSpacingNodePrefab;
    [SerializeField]
    private GameObject interviewScrollViewContentObject;

    [SerializeField]
    private GameObject[] interviewObjs;
	[SerializeField]
	private GameObject[] storyObjs;

	[SerializeField]
	private Button interviewTabButton;
	[SerializeField]
	private Button storyTabButton;

    // Use this for initialization
    void Start () {
        // Both tabs are built at start. InterviewInit also activates the interview objects, so
        // that tab is the one shown first.
        InterviewInit();
        StoryInit();
	}

    //インタビュー表示
    private void InterviewInit()
    {
        SetActiveInterviewObjs();
        SetStarPieceCount();

        foreach (var interviewMemoryData in InterviewStoryMemoryDataManager.interviewMemoryDatas)
        {
            // Each interview gets a header node, then one node per target story, then a spacer,
            // created in that order.
            GameObject interviewHeaderNodeContent = InstantiateUtil.Instantiate(interviewScrollViewContentObject, interviewHeaderNodePrefab);
            var interviewHeaderNodeContentsView=interviewHeaderNodeContent.GetComponent<InterviewHeaderNodeContentsView>();
            interviewHeaderNodeContentsView.Init(interviewMemoryData);
            interviewHeaderNodeContent.SetActive(true);

            //開発途中のコンテンツかどうか
            foreach (InterviewStoryMemoryDataManager.InterviewMemoryTargetStoryData interviewMemoryTargetStory in interviewMemoryData.interviewMemoryTargetStoryDatas)
            {
                // Stories flagged isComingSoon get a placeholder node with no Init and no ids.
                if (interviewMemoryTargetStory.isComingSoon)
                {
                    // 開発中コンテンツの場合
                    GameObject interviewComingSoonNodeContent = InstantiateUtil.Instantiate(interviewScrollViewContentObject, interviewComingSoonNodePrefab);
                    interviewComingSoonNodeContent.SetActive(true);
                }
                else
                {
                    GameObject interviewScenarioNodeContent = InstantiateUtil.Instantiate(interviewScrollViewContentObject, interviewScenarioNodePrefab);
                    InterviewStoryNodeContentsView interviewStoryNodeContentsView=interviewScenarioNodeContent.GetComponent<InterviewStoryNodeContentsView>();
                    interviewStoryNodeContentsView.Init(interviewMemoryTargetStory.majorId, interviewMemoryTargetStory.minorId, interviewMemoryTargetStory.GetMemoryId());
                    interviewScenarioNodeContent.SetActive(true);
                }
            }

            // ヘッダー間のスペース.
            {
                GameObject interviewHeaderSpacingNodeContent = InstantiateUtil.Instantiate(interviewScrollViewContentObject, interviewHeaderSpacingNodePrefab);
                interviewHeaderSpacingNodeContent.SetActive(true);
            }
        }
    }

    //ストーリー表示
    private void StoryInit()
    {
        // 見れるモードのシナリオだけを出す.
        foreach (var storyMemoryData in StoryMemoryDataManager.storyMemoryData)
        {
            // Only memories in the completed list get a node.
            if( !( StoryMemoryUserDataManager.ContainsCompletedMemoryIdList( storyMemoryData.GetMemoryId() ) ) ) {
                continue;
            }
            // majorId == 1(恋人編以外)は情報公開モードでは出さない.
            if (storyMemoryData.majorId != 1) {
                // Of those, only majorId 1 is listed.
                continue;
            }

            GameObject storyScenarioNodeContent = InstantiateUtil.Instantiate( storyScrollViewContentObject, storyScenarioNodePrefab );
			// GetComponentInChildren returns the first Text found under the node, and that Text
			// receives the title.
			Text text = storyScenarioNodeContent.GetComponentInChildren<Text>();
			text.text = storyMemoryData.titleName;

            // ボタンのイベントにストーリーIdのイベントを追加.
            var button=storyScenarioNodeContent.GetComponentInChildren<MemorySelectConfirmToStoryButton>();
			button.SetId( storyMemoryData.majorId, storyMemoryData.minorId );
			storyScenarioNodeContent.SetActive(true);
		}

		// The staff roll node is created after all story nodes once GameProgressCount reaches 13.
		if(UserData.GameProgressCount >= 13){
			GameObject staffRollMemoryScenarioContent = InstantiateUtil.Instantiate( storyScrollViewContentObject, storyStaffrollNodePrefab );
			Text text = staffRollMemoryScenarioContent.GetComponentInChildren<Text>();
			text.text=Localization.Get("memory_staffroll");

			staffRollMemoryScenarioContent.SetActive( true );
		}
	}


    public void SetActiveInterviewObjs()
    {
		foreach (var obj in interviewObjs) {
			obj.SetActive( true );
		}
		foreach (var obj in storyObjs) {
			obj.SetActive( false );
		}

		// The button of the tab being shown is made non-interactable and the other one
		// interactable. SetActiveStoryObjs does the reverse.
		interviewTabButton.interactable = false;
		storyTabButton.interactable = true;
    }

    public void SetActiveStoryObjs()
    {
		foreach (var obj in interviewObjs) {
			obj.SetActive( false );
		}
		foreach (var obj in storyObjs) {
			obj.SetActive( true );
		}

		interviewTabButton.interactable = true;
		storyTabButton.interactable = false;
    }

	//スターのピースの数を設定
	public void SetStarPieceCount(){
		starPieceCountText.text = UserData.StarPieceCount.ToString();
	}

    /// <summary>
    /// 解放状況全てをリフレッシュする
    /// </summary>
    public void RefreshUnlockStorys() {
        // Refreshes the star piece count first, then the lock state of every interview story node
        // found under the interview content.
        SetStarPieceCount();
        //全てのstoryを更新
        var allScrollStoryNodes=interviewScrollViewContentObject.GetComponentsInChildren<InterviewStoryNodeContentsView>();
        // Nodes on inactive objects are not found, because GetComponentsInChildren is called
        // without includeInactive.
        foreach (var story in allScrollStoryNodes) {
            story.SetEnableLock();
        }
    }
}
