/*
 * Places the UFO each frame from the scroll snap selector's fractional vertical page. Start caches
 * the UFO's default local and world positions, its Y offset from a base center transform, and the
 * stage count; Update depends on these. While the page is past the current stage, the UFO follows
 * that stage's planet view at the cached Y offset. Otherwise it returns to its default position
 * and swings sideways as pages scroll, moving further out near the last stage. EnableNewStoryObjs
 * toggles a new-story marker and its tween.
 */
using UnityEngine;

/// <summary>
/// どこかの惑星のUfoの動き
/// </summary>
public class UfoController : SingletonBehaviour<UfoController>
{
    public ScrollSnapSelector scrollSnapSelector;
    public RectTransform baseCenterPositionTr;
    public uTools.uTweener newStoryAnimation;
    public GameObject newStoryActiveObj;

    private Vector2 defaultLocalPosition;
    private Vector2 defaultPosition;
    private float baseCenterDistanceY;
    private int lastStageNo;
    /// <summary>
    /// An extra X/Y shift near the last stage, scaled by offsetScrollValue: with 5 stages and page
    /// 3.5 the scale is 0.5, adding 50 to X and 100 to Y.
    /// </summary>
    Vector2 lastStageOffsetPosition = new Vector2(100f, 200f);

	// 静的なベクトルを用意しておく
	private static Vector2 vector = new Vector2();

	// 引数をベクトルに格納して返す
	public static Vector2 GetVector2(float x, float y) {
		// Vector2 is a struct, so each caller receives a copy and later calls do not change values
		// already returned.
		vector.x = x;
		vector.y = y;
		return vector;  // ベクトルを返す
	}

    private void Start()
    {
        defaultLocalPosition = transform.localPosition;
        defaultPosition = transform.position;
        // Update adds this to a planet's Y, so the UFO keeps the height above the planet that it
        // had above the base center at start.
        baseCenterDistanceY = transform.position.y - baseCenterPositionTr.position.y;
        lastStageNo = StageMasterDataManager.stageMasterData.Length;

        EnableNewStoryObjs();
    }

    //ufo今いる付近の星と位置合わせ
    //最後の星付近だけ位置計算を変える
    void Update()
    {
        float page = scrollSnapSelector.GetPageToFloat().y;
        int verticalPages = scrollSnapSelector.verticalPages;
        // PingPong turns the page into a 0..1 swing that reverses every page: page 0.5 gives 0.5,
        // page 1 gives 1, and page 1.5 gives 0.5.
        float repeatPageValue = Mathf.PingPong(page, 1f);

        //y位置計算
        //クリア済み星の上にいる時
        if (page > UserData.NowStageID - 1)
        {
            //ステージのコンテンツ表示時
            PlanetContentsView planetContentsView = PlanetContentsViewManager.Instance.GetPlanetContentsView(UserData.NowStageID);
            // If no view exists for the current stage, the UFO keeps its previous position this
            // frame.
            if (planetContentsView != null)
            {
                Vector3 updatePosition = transform.position;
                updatePosition.y = planetContentsView.transform.position.y + baseCenterDistanceY;
                transform.position = updatePosition;
            }
        }
        //最新の星
        else
        {
            //最後の星付近でlocalPositionの計算式を変える
            float lastStageOffsetPositionX = 0f;
            float lastStageOffsetPositionY = 0f;
            // This holds when page exceeds lastStageNo minus 1.995; with 5 stages, that means page
            // above 3.005.
            if (lastStageNo - 1 + 0.005f < page + 1f)
            {
                lastStageOffsetPositionX = lastStageOffsetPosition.x;
                lastStageOffsetPositionY = lastStageOffsetPosition.y;
            }

            // The world position is reset before the local position is set, which undoes the
            // planet-following Y from the other branch.
            transform.position = defaultPosition;
            float offsetScrollValue = page + 1f - (lastStageNo - 1);
            lastStageOffsetPositionX *= offsetScrollValue;

            // Maps the swing linearly from -W to +W, where W is the default X plus the extra
            // shift, and then flips the sign. With W = 100, a swing of 0 gives X = 100 and a swing
            // of 1 gives X = -100.
            float updateLocalPositionX = repeatPageValue * (defaultLocalPosition.x + lastStageOffsetPositionX) * 2f - (defaultLocalPosition.x + lastStageOffsetPositionX);
            updateLocalPositionX *= -1f;
            float updateLocalPositionY = defaultLocalPosition.y + lastStageOffsetPositionY * offsetScrollValue;
            transform.localPosition = GetVector2(updateLocalPositionX, updateLocalPositionY);
        }

    }
    /// <summary>
    /// Storyメモリーが解禁された表示
    /// </summary>
    public void EnableNewStoryObjs()
    {
        //星のかけらがあり、表示していないインタビューメモリーリストが空じゃない場合表示
        if (UserData.StarPieceCount <= 0 || InterviewStoryMemoryUserDataManager.ContainsRelasedInterviewMemoryIdList(InterviewStoryMemoryDataManager.GetInterviewMemoryDataMemoryIds())) {
            // The marker and its tween are off when there are no star pieces, or when
            // ContainsRelasedInterviewMemoryIdList returns true for the interview memory ids.
            newStoryAnimation.enabled = false;
            newStoryActiveObj.SetActive(false);
            newStoryAnimation.transform.localRotation = new Quaternion();
        }
        else {
            newStoryAnimation.enabled = true;
            newStoryActiveObj.SetActive(true);
        }
    }
}
