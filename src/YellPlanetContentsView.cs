/*
 * Runs the Yell planet, where holding a tap turns the player's Yells into a put-Yell total at
 * 50,000 per second. Init caches the stage data, the unlock index and the send baselines, and
 * Update does nothing until Init has run. On each held frame, TapToPutYell moves Yells, recomputes
 * the unlock index from the stage's thresholds, refreshes the gauge, and plays a reveal when the
 * index changes. Releasing the tap stops the shake, sound and effects. Separate timers save the
 * total every 0.5 seconds and submit it every 15 seconds, each only if it changed.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Sound;

/// <summary>
/// YellPlanet表示担当
/// </summary>
public class YellPlanetContentsView : SingletonBehaviour<YellPlanetContentsView>
{
    private const float updateSubmitLeaderbordProcessInterval = 15f;   // リーダーボード送信15秒間隔
    private const float updateSaveProcessInterval = 0.5f;   // セーブ送信0.5秒間隔
    /// <summary>
    /// At 60 fps one frame uses 50,000 × (1/60) ≈ 833.3, which rounds to 833 Yells.
    /// </summary>
    private const float PutYellValuePerSec = 50000f;

    /// <summary>惑星画像</summary>
    public Image planetImage;

    /// <summary>投げYellゲージの惑星画像</summary>
    public Image putYellGaugePlanetImage;
    /// <summary>投げYellゲージ量を表せるSlider</summary>
    public Slider putYellGaugeSlider;
    /// <summary>逆Yell数</summary>
    public Text putYellGaugeValueText;

    /// <summary>投げYell中のShake対象</summary>
    public GameObject yellPlanetShakeTarget;

    /// <summary>投げYell中の惑星拡大縮小</summary>
    public uTools.uTweener planetPopAnimation;

    /// <summary>ゲージエフェクト</summary>
    public GameObject gaugeEffectObj;
    /// <summary>惑星エフェクト</summary>
    public GameObject yellPlanetEffectObj;

    // 初期化が完了しているかどうか
    bool isInit = false;

    // 現在のYellCD番号
    private int currentYellCdIndex;

    // ステージ情報
    private StageMasterDataManager.StageMasterData stageMasterData;

    // 惑星管理クラス
    private PlanetContentsView targetPlanetContentsView;

    // 押下処理が動いているフラグ
    private bool isTapProcessFlg = false;

    // リーダーボードに送信する時間
    private float updateSubmitLeaderbordProcessTime = 0;

    // 現在のリーダーボードに送ってる逆Yell数
    private int currentSubmitLeaderbordPutYellCount;

    // セーブに送る時間
    private float updateSaveProcessTime = 0;

    // 現在のセーブに送ってる逆Yell数
    private int currentSavePutYellCount;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(int stageId, PlanetContentsView planetContentsView)
    {
        // ステージ情報設定
        targetPlanetContentsView = planetContentsView;
        // Both baselines start at the current total, so nothing is saved or submitted until the
        // count actually changes.
        currentSubmitLeaderbordPutYellCount = UserData.PutYellCount;
        currentSavePutYellCount = UserData.PutYellCount;
        // ステージMasterData取得
        stageMasterData = SingletonBehaviour<StageMasterDataManager>.Instance.GetStageMasterData(stageId);

        // 逆Yells解放CDインデックス解析
        int yellCdIndex = GetReleaseYellCdIndex(stageMasterData.GetYellPlanetMusicIdUnlockYells(), UserData.PutYellCount);
        currentYellCdIndex = yellCdIndex;

        // 惑星画像設定
        SetPlanetsSprit(yellCdIndex);

        // スライダー画像設定
        SetYellGauges(yellCdIndex, stageMasterData.GetYellPlanetMusicIdUnlockYells(), UserData.PutYellCount);

        isInit = true;
    }

    void Update()
    {
        if (isInit) {
            // 長押し判定
            if ( SingletonBehaviour<PutYellTapController>.Instance.IsTapDown() ) {
                // The first held frame also starts the shake, the looping sound and the effects.
                TapToPutYell();
            }
            // 前フレーム押してて、押すのを止めた場合
            else if ( isTapProcessFlg ) {
                // Runs only on the first frame after release, because the flag is cleared right
                // after.
                StopPutYell();
                isTapProcessFlg = false;
            }

            // 逆Yell保存送信
            updateSaveProcessTime += Time.deltaTime;
            if ( updateSaveProcessTime >= updateSaveProcessInterval ) {
                // Subtracting the interval keeps any leftover time: a 0.6-second wait leaves 0.1
                // seconds toward the next save.
                updateSaveProcessTime -= updateSaveProcessInterval;

                SavePutYellCount();

                // Runs every 0.5 seconds, whether or not the count changed.
                SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockPutYellAchievement();
            }

            // リーダーボードに送信
            updateSubmitLeaderbordProcessTime += Time.deltaTime;
            if ( updateSubmitLeaderbordProcessTime >= updateSubmitLeaderbordProcessInterval ) {
                updateSubmitLeaderbordProcessTime -= updateSubmitLeaderbordProcessInterval;

                SubmitLeaderbordPutYellCount();
            }
        }
    }

    public void TapToPutYell()
    {
        // 投げるYell枚数
        int useYellCount = Mathf.RoundToInt(PutYellValuePerSec * Time.deltaTime);

        // 投げられるYellがいない
        if ( 0 >= UserData.YellCount ) {
            // Running out while holding stops the effects, but isTapProcessFlg stays set, so
            // releasing the tap still runs StopPutYell.
            StopPutYell();
            return;
        }

        if ( !isTapProcessFlg ) {
            ShakePutYellPlanet();
            PlayPutYellSeLoop();
            gaugeEffectObj.SetActive(true);
            yellPlanetEffectObj.SetActive(true);

            isTapProcessFlg = true;
        }

        // 消す枚数よりも少ない場合は少ない枚数
        if ( useYellCount > UserData.YellCount ) {
            // Uses no more than the balance: an 833 per-frame amount with 500 Yells left uses 500.
            useYellCount = UserData.YellCount;
        }

        // 減らす
        UserData.YellCount -= useYellCount;
        // 増やす
        long beforePutYellCount = UserData.PutYellCount;
        UserData.PutYellCount += useYellCount;

        // 逆YellによるYellCD解放インデックス解析
        int yellCdIndex = GetReleaseYellCdIndex(stageMasterData.GetYellPlanetMusicIdUnlockYells(), UserData.PutYellCount);

        // 逆Yellゲージ設定
        SetYellGauges(yellCdIndex, stageMasterData.GetYellPlanetMusicIdUnlockYells(), UserData.PutYellCount);

        // 現在と違うインデックスに変わった場合、Yell解放演出
        if ( yellCdIndex != currentYellCdIndex ) {
            // CD設定初期化
            targetPlanetContentsView.InitCds(true);

            // 惑星画像設定
            SetPlanetsSprit(yellCdIndex);

            // 惑星拡大（演出のみなので戻さない）
            planetPopAnimation.Play(uTools.PlayDirection.Forward);

            // シェルのSE再生
            SoundManager.Instance.PlaySE("se_perfect", false);
        }

        // Updated every frame, so the reveal plays only on the frame the index changes.
        currentYellCdIndex = yellCdIndex;

        // Keeps the stage select Yell label in step with the reduced balance.
        SingletonBehaviour<StageSelectContentsView>.Instance.SetYellCount();
    }

    /// <summary>
    /// Yellを消す処理を止めて開始前に戻す
    /// </summary>
    private void StopPutYell()
    {
        StopShakePutYellPlanet();
        StopPutYellSeLoop();
        gaugeEffectObj.SetActive(false);
        yellPlanetEffectObj.SetActive(false);
    }

    /// <summary>
    /// 惑星をShakeさせる
    /// </summary>
    private void ShakePutYellPlanet()
    {
        // A looping 360-second shake that continues until iTween.Stop is called on the target.
        iTween.ShakePosition(yellPlanetShakeTarget, iTween.Hash("x", 3f, "y", 3f, "time", 360f, "looptype", iTween.LoopType.loop,
            "islocal", true));
    }
    /// <summary>
    /// ShakeをStopし、位置を戻す
    /// </summary>
    private void StopShakePutYellPlanet()
    {
        iTween.Stop(yellPlanetShakeTarget);
        // Resets the target to its local origin, so at rest the target must sit at local zero.
        yellPlanetShakeTarget.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Yellを投げるシェルのSE再生
    /// </summary>
    private void PlayPutYellSeLoop()
    {
        SoundManager.Instance.PlaySE("se_yell", true);
    }
    /// <summary>
    /// Yellを投げるシェルのSE再生停止
    /// </summary>
    private void StopPutYellSeLoop()
    {
        // シェルのSE再生ストップ
        if (SoundManager.Instance != null) {
            // The null check lets this also run from OnDestroy when no SoundManager instance
            // exists.
            SoundManager.Instance.StopSE("se_yell", false);
        }
    }

    /// <summary>
    /// リーダーボードに送信
    /// </summary>
    private void SubmitLeaderbordPutYellCount()
    {
        // 最後に送信してから逆Yellが変更されていたら
        if ( UserData.PutYellCount != currentSubmitLeaderbordPutYellCount ) {
            // The baseline is updated before the submit, so an unchanged total is not sent again
            // on the next 15-second tick.
            currentSubmitLeaderbordPutYellCount = UserData.PutYellCount;

            // リーダーボード送信
            LeaderboardManager.Instance.SubmitScore( UserData.PutYellCount, 0 );
        }
    }

    /// <summary>
    /// セーブに送信
    /// </summary>
    private void SavePutYellCount()
    {
        // 最後に送信してから逆Yellが変更されていたら
        if ( UserData.PutYellCount != currentSavePutYellCount ) {
            currentSavePutYellCount = UserData.PutYellCount;

            // Only sent when the total differs from the last saved value.
            SaveDataManager.SavePutYellCount( UserData.PutYellCount );
        }
    }

    // 投げるYellの数から解放される逆Yells数を求める
    private int GetReleaseYellCdIndex(int[] yellPlanetMusicIdUnlockYells, long putYellCount)
    {
        // Counts how many leading thresholds the total has reached and stops at the first one not
        // met. With thresholds [100, 1000, 5000], a total of 50 gives 0, 1200 gives 2, and 6000
        // gives 3.
        int yellCdIndex = 0;
        for (int i = 0; i < yellPlanetMusicIdUnlockYells.Length; i++) {
            if (putYellCount < yellPlanetMusicIdUnlockYells[i]) {
                break;
            }
            yellCdIndex++;
        }

        return yellCdIndex;
    }

    // 惑星プレハブ設定
    private void SetPlanetsSprit(int yellCdIndex)
    {
        // インデックスから欲しい惑星取得
        int planetIndex = yellCdIndex - 1;
        // The upper bound equals the value itself, so only negatives are raised: index 0 or 1 uses
        // sprite 0, and index 2 uses sprite 1.
        planetIndex = Mathf.Clamp(planetIndex, 0, planetIndex);
        Sprite addYellPlanetSprite = SingletonBehaviour<ResourceDataManager>.Instance.GetYellPlanetSprite(planetIndex);
        // 増加Yell用惑星設定
        planetImage.sprite = addYellPlanetSprite;

        // 逆Yell用惑星設定
        putYellGaugePlanetImage.sprite = addYellPlanetSprite;
    }

    // Yellスライダー設定
    private void SetYellGauges(int yellCdIndex, int[] yellPlanetMusicIdUnlockYells, int putYellCount )
    {
        putYellGaugeSlider.value    = CalcPutYellGaugeValue(yellCdIndex, yellPlanetMusicIdUnlockYells, putYellCount);
        putYellGaugeValueText.text = putYellCount.ToString();
    }

    /// <summary>
    /// 逆Yellスライダー量計算
    /// （現在解除された解放Yellインデックスと、投げYell枚数から求める）
    /// </summary>
    private float CalcPutYellGaugeValue(int yellCdIndex, int[] yellPlanetMusicIdUnlockYells, long putYellCount)
    {
        int targetGaugePutYellCount;
        int prevGaugePutYellCount = 0;  // 初期値
        // Fills the gauge across the segment between the previous and next thresholds. With [100,
        // 1000, 5000], 1200 at index 2 gives 200/4000 = 0.05, and 50 at index 0 gives 50/100 =
        // 0.5. At full unlock (6000, index 3) prev stays 0 and the value clamps to 1.
        if (yellCdIndex < yellPlanetMusicIdUnlockYells.Length) {
            // 次の解放Yells数の数を取得
            targetGaugePutYellCount = yellPlanetMusicIdUnlockYells[yellCdIndex];
        }
        else {
            // 解除済みなら最後の解放Yells数
            targetGaugePutYellCount = yellPlanetMusicIdUnlockYells[yellPlanetMusicIdUnlockYells.Length - 1];
        }

        // 2番目以降からは設定（解除済みなら0から最後まで）
        if (yellCdIndex > 0 && yellCdIndex < yellPlanetMusicIdUnlockYells.Length) {
            prevGaugePutYellCount = yellPlanetMusicIdUnlockYells[yellCdIndex - 1];
        }

        // ターゲット数値までの率表示（0.0 - 1.0 ）
        float val = Mathf.Clamp01((float)(putYellCount - prevGaugePutYellCount) / (float)(targetGaugePutYellCount - prevGaugePutYellCount));
        return val;
    }

    void OnDestroy()
    {
        // Stops the looping sound if the view is destroyed while a tap is held.
        StopPutYellSeLoop();
    }
}
