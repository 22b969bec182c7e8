/*
 * Animates two flowing call-out labels during a special sale. Init hides both and loads two
 * localized phrases. Play arms Update, which starts a new pass every 3 seconds, the first one at
 * once. Each pass gives both labels the same random phrase but separate colour and scale. It
 * places them 80 units apart around a random height and starts them at opposite edges. They ease
 * to the centre, then on to the far edge, over 3 seconds in all, and are then hidden. Stop only
 * prevents new passes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>スペシャルセール中に流れるテキスト操作用コントローラー</summary>
public class SalesTextFlowController : SingletonBehaviour<SalesTextFlowController>
{
    private const float moveTime = 3f;
    private const float createInterval = 3f;
    /// <summary>
    /// Minimum and maximum local Y of the centre line between the two labels.
    /// </summary>
    private Vector2 createPositionRangeY = new Vector2(250, 500);
    private float createPositionDistanceY = 80f;
    /// <summary>
    /// Left and right edge X; each label starts at one edge and ends at the other.
    /// </summary>
    private Vector2 createPositionX = new Vector2(-1000, 1000);
    /// <summary>
    /// Minimum and maximum uniform scale for each label.
    /// </summary>
    private Vector2 createSize = new Vector2(0.7f, 1f);
    public Text textObj1;
    public Text textObj2;

    private float toPosX1;
    private float toPosX2;

    private float updateProcessTime;
    private bool isStart;

    private string rassyaiText1;
    private string rassyaiText2;

    /// <summary>
    /// Reused by SetVector3 so setting scales creates no new vector; localScale receives a copy
    /// because Vector3 is a struct.
    /// </summary>
    private Vector3 tempVector3 = new Vector3();

    private Vector3 SetVector3(float x, float y, float z)
    {
        tempVector3.x = x;
        tempVector3.y = y;
        tempVector3.z = z;
        return tempVector3;
    }

    public void Init()
    {
        textObj1.gameObject.SetActive(false);
        textObj2.gameObject.SetActive(false);

        rassyaiText1 = Dortefen.Localize.Localization.Get("sales_rassyai1");
        rassyaiText2 = Dortefen.Localize.Localization.Get("sales_rassyai2");

    }

    private void Update()
    {
        if (!isStart) { return;}

        updateProcessTime += Time.deltaTime;
        if(updateProcessTime >= createInterval)
        {
            // Subtracting keeps leftover time, so passes stay on a 3-second grid.
            updateProcessTime -= createInterval;
            CreateText();
        }
    }

    // 文字を操作開始させる
    public void Play()
    {
        // Starting the timer at the interval makes the first Update after Play spawn text at once
        // instead of 3 seconds later.
        updateProcessTime = createInterval;
        isStart = true;
    }

    private void CreateText()
    {
        // テキスト設定
        string text = Random.Range(0, 2) == 0 ? rassyaiText1 : rassyaiText2;
        textObj1.text = text;
        textObj2.text = text;

        // 色設定
        Color color1 = Random.ColorHSV(0f, 1f, 0.8f, 1f);
        Color color2 = Random.ColorHSV(0f, 1f, 0.8f, 1f);
        textObj1.color = color1;
        textObj2.color = color2;

        // サイズ設定
        float randomSize1 = Random.Range(createSize.x, createSize.y);
        float randomSize2 = Random.Range(createSize.x, createSize.y);
        textObj1.transform.localScale = SetVector3(randomSize1, randomSize1, randomSize1);
        textObj2.transform.localScale = SetVector3(randomSize2, randomSize2, randomSize2);

        // 位置設定
        float randomPositionY = Random.Range(createPositionRangeY.x, createPositionRangeY.y);
        // For example, a centre of 300 puts label 1 at 340 and label 2 at 260.
        var yPlus = randomPositionY + (createPositionDistanceY / 2);
        var yMinus = randomPositionY - (createPositionDistanceY / 2);
        // One coin flip sets both directions, and label 2 tests it inverted, so the two labels
        // always travel in opposite directions.
        var isRandom = Random.Range(0, 2) == 0 ? true : false;
        var dummyPosition = textObj1.transform.localPosition;
        if (isRandom == true)
        {
            dummyPosition.x = createPositionX.x;
            // Kept for OnMoveToCenterComplete, which runs the second leg toward this edge.
            toPosX1 = createPositionX.y;
        }
        else
        {
            dummyPosition.x = createPositionX.y;
            toPosX1 = createPositionX.x;
        }
        dummyPosition.y = yPlus;
        textObj1.transform.localPosition = dummyPosition;

        dummyPosition = textObj2.transform.localPosition;
        if (isRandom == false)
        {
            dummyPosition.x = createPositionX.x;
            toPosX2 = createPositionX.y;
        }
        else
        {
            dummyPosition.x = createPositionX.y;
            toPosX2 = createPositionX.x;
        }
        dummyPosition.y = yMinus;
        textObj2.transform.localPosition = dummyPosition;

        //　表示設定
        textObj1.gameObject.SetActive(true);
        textObj2.gameObject.SetActive(true);

        // 指定の位置まで移動させる処理
        iTween.Stop(textObj1.gameObject);
        iTween.Stop(textObj2.gameObject);
        // Only label 1's tween has a completion callback; both legs take the same 1.5 s, so this
        // one callback starts the next leg for both labels.
        iTween.MoveTo(textObj1.gameObject, iTween.Hash("x", 0f, "time", moveTime / 2, "easetype", iTween.EaseType.easeOutQuint,
                                         "islocal", true, "oncomplete", "OnMoveToCenterComplete", "oncompletetarget", this.gameObject));
        iTween.MoveTo(textObj2.gameObject, iTween.Hash("x", 0f, "time", moveTime / 2, "easetype", iTween.EaseType.easeOutQuint,
                                         "islocal", true));
    }

    // テキストが中央へ移動しきった際に呼ばれる
    public void OnMoveToCenterComplete()
    {
        // 指定の位置まで移動させる処理
        iTween.MoveTo(textObj1.gameObject, iTween.Hash("x", toPosX1, "time", moveTime / 2, "easetype", iTween.EaseType.easeInQuint,
                                         "islocal", true, "oncomplete", "OnMoveToComplete", "oncompletetarget", this.gameObject));
        iTween.MoveTo(textObj2.gameObject, iTween.Hash("x", toPosX2, "time", moveTime / 2, "easetype", iTween.EaseType.easeInQuint,
                                         "islocal", true));
    }

    // テキストが端まで移動しきった際に呼ばれる
    public void OnMoveToComplete()
    {
        //　非表示設定
        textObj1.gameObject.SetActive(false);
        textObj2.gameObject.SetActive(false);
    }

    // 停止させる
    public void Stop()
    {
        isStart = false;
    }
}
