/*
 * Holds the native ad mode and the ID set that goes with it. Awake and Start do nothing, so Init
 * must be called from outside. In Product or Test mode, Init copies the matching publisher, media
 * and spot IDs, then registers and starts the spot with the plugin. In Dummy and None modes it
 * only marks initialization complete. CallbackRegister then requests one ad with its image for
 * that spot and returns the plugin's id, which IMobileContentsView later passes to
 * DestroyAdReciever.
 */
using UnityEngine;
using System;

/// <summary>
/// アイモバイルマネージャークラス
/// MS 広告の初期管理を行うマネージャークラス。
/// </summary>
public class IMobileManager : SingletonBehaviour<IMobileManager>
{
    /// <summary>
    /// 広告モード
    /// </summary>
    public enum AdMode
    {
        /// <summary>
        /// Only Product and Test reach the plugin. Dummy and None skip registration here and skip
        /// requests in IMobileContentsView.
        /// </summary>
        Product, Test, Dummy, None
    }

    

    #region 定数
    /// <summary>
    /// アイモバイル,ネイティブ広告パブリッシャーＩＤ
    /// </summary>
    private const string IMOBILE_NATIVE_PID = "YOUR_PUBLISHER_ID";
    /// <summary>
    /// アイモバイル,ネイティブ広告メディアＩＤ
    /// </summary>
    private const string IMOBILE_NATIVE_MID = "YOUR_MEDIA_ID";
    /// <summary>
    /// アイモバイル,ネイティブ広告スポットＩＤ
    /// </summary>
    private const string IMOBILE_NATIVE_SID = "YOUR_SPOT_ID";

    /// <summary>
    /// アイモバイル,ネイティブ広告テスト用パブリッシャーＩＤ
    /// </summary>
    private const string IMOBILE_NATIVE_TEST_PID = "34816";
    /// <summary>
    /// アイモバイル,ネイティブ広告テスト用メディアＩＤ
    /// </summary>
    private const string IMOBILE_NATIVE_TEST_MID = "135179";
    /// <summary>
    /// アイモバイル,ネイティブ広告テスト用スポットＩＤ
    /// </summary>
    private const string IMOBILE_NATIVE_TEST_SID = "564750";

    #endregion

    #region パブリック変数
    /// <summary>
    /// MS広告モード指定変数
    /// </summary>
    [SerializeField]
    private AdMode nowAdMode;
    
	/// <summary>
	/// 初期化完了フラグ
	/// </summary>
	[HideInInspector]
	public bool isInitComplete = false;
    #endregion

    #region プライベート変数
    /// <summary>
    /// マネージャーパブリッシャーIDデータを格納する為の変数
    /// </summary>
    private string pid = string.Empty;
    /// <summary>
    /// マネージャーメディアIDデータを格納する為の変数
    /// </summary>
    private string mid = string.Empty;
    /// <summary>
    /// マネージャースポットIDデータを格納する為の変数
    /// </summary>
    private string sid = string.Empty;

    #region 一時変数

    Vector3 tempVector3;
    /// <summary>
    /// Writes into the reused tempVector3 field and returns a copy of it.
    /// </summary>
    Vector3 SetVector3(float x, float y, float z)
    {
        tempVector3.x = x;
        tempVector3.y = y;
        tempVector3.z = z;

        return tempVector3;
    }
    #endregion
    #endregion

    /// <summary>
    /// A static switch shared across the app. When it is false, Init leaves isInitComplete false
    /// and CallbackRegister returns 0.
    /// </summary>
    public static bool canRequest = true;

    #region mono

    /// <summary>
    /// Awake関数内では、処理は行わない。
    /// </summary>
    void Awake()
    {
    }

    /// <summary>
    /// Start関数内では、処理は行わない。
    /// </summary>
    void Start()
    {
	}

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Init()
    {
        if (!canRequest)
        {
            return;
        }
        
        // The IDs are chosen from nowAdMode at call time, so calling SetNowAdMode afterwards does
        // not change pid, mid or sid.
        switch (nowAdMode)
        {
            case AdMode.Product:
                this.pid = IMOBILE_NATIVE_PID;
                this.mid = IMOBILE_NATIVE_MID;
                this.sid = IMOBILE_NATIVE_SID;
                break;
            case AdMode.Test:
                this.pid = IMOBILE_NATIVE_TEST_PID;
                this.mid = IMOBILE_NATIVE_TEST_MID;
                this.sid = IMOBILE_NATIVE_TEST_SID;
                break;
            case AdMode.Dummy:
            case AdMode.None:
                // Dummy and None return before any plugin call but still report completion.
                this.isInitComplete = true;
                return;
        }

        // The spot is registered with all three IDs before start is called for that same spot id.
        IMobileSdkAdsUnityPlugin.registerInline(this.pid, this.mid, this.sid);

        IMobileSdkAdsUnityPlugin.start(this.sid);

		this.isInitComplete = true;
    }
    #endregion
    
    #region パブリックメソッド

    /// <summary>
    /// 広告取得リクエストを行い、取得結果を受け取るコールバックを登録する。
    /// </summary>
    /// <returns>リクエストID</returns>
    public int CallbackRegister(Action<IMobileNativeAdObject[]> srcCallback)
    {
        // The caller also gets this 0 when canRequest is false, so it serves as the id for no
        // request.
        int id = 0; //コマンドエラー時に返る

        if (!canRequest)
        {
            return id;
        }

        //広告リクエスト時に指定するパラメータを準備
        IMobileNativeAdParams nativeAdParams = new IMobileNativeAdParams();
        // One ad per request is why IMobileContentsView reads only adArray[0].
        nativeAdParams.requestAdCount = 1;          //指定可能な枠数(1～5)
        nativeAdParams.nativeImageGetFlag = true;   //広告画像を取る場合はtrue

        //広告リクエスト(レスポンス受け取りなし)
        id = IMobileSdkAdsUnityPlugin.getNativeAdData(
            this.sid,
            nativeAdParams,
            srcCallback,
            false);

        // Returns the id the plugin assigned, which callers keep for DestroyAdReciever.
        return id;
    }

    /// <summary>
    /// 埋め込んでいるMS広告の状態を返却。
    /// </summary>
    /// <returns></returns>
    public AdMode GetNowAdMode()
    {
        return this.nowAdMode;
    }

    /// <summary>
    /// 埋め込むMS広告の状態をセット。
    /// </summary>
    public void SetNowAdMode(AdMode adMode)
    {
        // Takes effect for Init and IMobileContentsView only on their next read of the mode.
        this.nowAdMode = adMode;
    }

    /// <summary>
    /// リクエストAdReceiverオブジェクトの破棄処理
    /// </summary>
    /// <param name="adViewId"></param>
    public void DestroyAdReciever( int adViewId )
    {
        IMobileSdkAdsUnityPlugin.destroyReciever(adViewId);
    }
    #endregion
}
