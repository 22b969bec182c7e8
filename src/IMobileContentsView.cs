/*
 * Shows one native ad in uGUI elements. One frame after Start, it reads the manager's ad mode. In
 * Product or Test mode it registers a callback that fills the description and image when the ad
 * arrives. Dummy mode shows dummyAdImageObject instead, and None hides both objects. A delivered
 * ad starts a looping leftward scroll of the description from the position captured in Start, and
 * the request id is kept so OnDestroy can release the receiver.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

/// <summary>
/// アイモバイル,ＭＳ広告コンテンツビュー 
/// <para> MS 広告表示を行う為のモノビヘイビアクラス。</para>
/// </summary>
public class IMobileContentsView : MonoBehaviour
{
    
    #region パブリックメンバ変数

    #endregion
    

    #region プライベートメンバ変数


    #region 一時変数

    Vector3 tempVector3;
    /// <summary>
    /// Fills the shared tempVector3 field and returns it. Because Vector3 is a struct, callers get
    /// a copy that later calls don't change.
    /// </summary>
    Vector3 SetVector3(float x, float y, float z)
    {
        tempVector3.x = x;
        tempVector3.y = y;
        tempVector3.z = z;

        return tempVector3;
    }
    #endregion
    
    #region 広告表示用変数
    /// <summary>
    /// 広告タイトル UI.Textオブジェクト参照用変数。
    /// </summary>
    [SerializeField]
    private Text AdTitle = null;

    /// <summary>
    /// 広告説明文 UI.Textオブジェクト参照用変数。
    /// </summary>
    [SerializeField]
    private Text AdDescription = null;

    /// <summary>
    /// 広告説明文 流れる文字アニメーション参照用変数。
    /// </summary>
    [SerializeField]
    private GameObject adDescriptionGameObject = null;

    /// <summary>
    /// 広告説明文 RectTransform参照用変数。
    /// </summary>
    [SerializeField]
    private RectTransform adDescriptionRectTransform = null;

    /// <summary>
    /// 提供スポンサー名 UI.Textオブジェクト参照用変数。
    /// </summary>
    [SerializeField]
    private Text AdSponcered = null;
    
    /// <summary>
    /// 広告画像 UI.RawImageオブジェクト参照用変数。
    /// </summary>
    [SerializeField]
    private RawImage AdImage = null;

    /// <summary>
    /// ネイティブ広告 Viewgroup 参照用変数。
    /// </summary>
    [SerializeField]
    private GameObject nativeAdObject = null;

    /// <summary>
    /// ダミー画像 Viewgroup 参照用変数。
    /// </summary>
    [SerializeField]
    private GameObject dummyAdImageObject = null;
    #endregion
    
    #region 広告取得リクエスト管理用変数
    /// <summary>
    /// 広告説明文の初期位置
    /// </summary>
    private Vector3 defaultPos = new Vector3();
    /// <summary>
    /// 広告取得リクエスト管理用ID
    /// </summary>
    private int adViewId;
    #endregion

    #endregion

    #region mono

    /// <summary>
    /// 初期化処理。
    /// 初期化はここで呼び出す
    /// </summary>
    void Start()
    {
        // When requests are disabled, defaultPos is never captured and Init is never scheduled, so
        // the view keeps its scene state.
        if (!IMobileManager.canRequest)
        {
            return;
        }

        defaultPos = adDescriptionGameObject.transform.localPosition;
        
        // Init runs one frame later through a coroutine, so this object must stay active until
        // then or Init never runs.
        CallWaitForOneFrame(() =>
        {
            this.Init();
        });
    }
    
    /// <summary>
    /// オブジェクト破棄時の処理
    /// </summary>
    void OnDestroy()
    {
        // マネージャーオブジェクトが存在した場合は、アイモバマネージャーのオブジェクト破棄処理を呼び出す。
        if (IMobileManager.Instance != null)
        {
            // adViewId is still 0 if Init never registered a request or if CallbackRegister
            // returned 0, and that value is passed on as it is.
            IMobileManager.Instance.DestroyAdReciever(adViewId);
        }
    }
    #endregion
    
    #region プライベートメソッド

    /// <summary>
    /// 初期化処理
    /// MS 広告の取得処理、取得結果によってのUI表示を行う。
    /// </summary>
    private void Init()
    {
        if (!IMobileManager.canRequest)
        {
            return;
        }

        // プロダクトモード、テストモードの場合
        switch (IMobileManager.Instance.GetNowAdMode())
        {
            case IMobileManager.AdMode.Product:
            case IMobileManager.AdMode.Test:
                // MS 広告の取得に成功した場合の呼び出し関数定義。
                Action<IMobileNativeAdObject[]> callback = (IMobileNativeAdObject[] adArray) =>
                {
                    // Only the first element is used, which matches requestAdCount 1 in the
                    // manager. An empty array would throw IndexOutOfRangeException here.
                    IMobileNativeAdObject adObject = adArray[0];

                    //  ネイティブ広告本文取得。
                    this.AdDescription.text = "【PR】" + adObject.AdDescription;

                    //  広告画像取得。
                    this.AdImage.texture = adObject.AdImage;

                    this.nativeAdObject.SetActive(true);

                    // The scroll starts one frame after the new text and image are set, and
                    // nativeAdObject is activated again at that point.
                    this.CallWaitForOneFrame(() =>
                    {
                        this.nativeAdObject.SetActive(true);
                        this.DescriptionMoveStart();
                    });

                    // クリック判定リスナー設定。
                    adObject.setClickListener(this.AdImage.gameObject);

                    // Forces a full garbage collection on every delivered ad.
                    System.GC.Collect();
                };

                // 広告取得リクエスト(結果受け取り無し)
                // を行い、リクエストを管理する為のIdを取得する。
                this.adViewId = IMobileManager.Instance.CallbackRegister(callback);

                break;
            case IMobileManager.AdMode.Dummy:       // ダミーモードの場合。
                this.nativeAdObject.SetActive(false);
                this.dummyAdImageObject.SetActive(true);
                break;
            case IMobileManager.AdMode.None :       // 広告無しモードの場合。
                this.nativeAdObject.SetActive(false);
                this.dummyAdImageObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 説明文が流れるアニメーションを開始する。
    /// </summary>
    private void DescriptionMoveStart()
    {
        // The scroll distance equals the text width. A 450-wide text moves to defaultPos.x - 450
        // in CeilToInt(5) = 5 s, and a 460-wide text takes CeilToInt(5.11) = 6 s, so the speed
        // stays at or below 90 units per second.
        float textWidth = adDescriptionRectTransform.sizeDelta.x;
        
        // Stopping any running tween and resetting to defaultPos lets this method be called again
        // without stacking loops or shifting the start point.
        iTween.Stop(adDescriptionGameObject);
        adDescriptionGameObject.transform.localPosition = defaultPos;

        CallWaitForOneFrame(() =>
        {
            // After a 2 s delay the text slides left, then the loop jumps back to the start and
            // repeats.
            iTween.MoveTo(adDescriptionGameObject, iTween.Hash(
                "x", defaultPos.x + -textWidth,
                "easeType", iTween.EaseType.linear,
                "time", Mathf.CeilToInt(textWidth / 90f),
                "delay", 2f,
                "loopType", iTween.LoopType.loop,
                "islocal", true
                ));
        });
    }

    /// <summary>
    /// Do call wait for one frame.
    /// 1 フレーム待ってから与えられたアクションを呼び出す。
    /// </summary>
    /// <returns>コルーチン。</returns>
    /// <param name="act">Act.</param>
    private IEnumerator DoCallWaitForOneFrame(Action act)
    {
        //  1 フレームの終わりまで待つ
        yield return 0;

        // yield return 0 resumes on the next frame, so act runs one frame after
        // CallWaitForOneFrame rather than inside that call.
        act();
    }

    /// <summary>
    /// Calls the wait for one frame.
    /// 実際に1フレームの終わりで実行を呼び出す。与えられたFuncを呼び出す。
    /// </summary>
    /// <param name="act">Act.</param>
    private void CallWaitForOneFrame(Action act)
    {
        //  コルーチンを開始して、1 フレームの終わりで実行を呼び出す
        StartCoroutine(DoCallWaitForOneFrame(act));
    }
    #endregion
}
