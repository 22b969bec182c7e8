/*
 * Measures the player's tap timing against a one-second beat. Start disables the tap button and
 * switches to Adjust after one interval. From then on, Update adds up elapsed time and plays a
 * note in the middle of each beat, and the tap button unlocks two seconds later. Each tap records
 * how far it falls from the note. After ten taps or 50 seconds, the average offset of every tap
 * but the first is converted to an adjust value, lowered by 3 and stored. One second later, the
 * settings popup opens in its completion layout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Dortefen.PageFlow;

/// <summary>タイミング調整用管理コントローラー</summary>
public class TimingAdjustContentsView : SingletonBehaviour<TimingAdjustContentsView>
{
    // チェック回数
    private const int CheckTotalCount = 10;
    private const int CheckSamplingExcludeCount = 2; // サンプリングの際に取り除く数（値が小さい方から）
    private const float CheckStartDelay = 1.0f; // SE再生から操作可能になるまでの時間
    private const float CheckInterval = 1.0f; // 1拍の間隔

    private enum Status
    {
        Wait, // 待機
        Start, // スタートした(音が鳴る間隔を指定間隔になるまで待つ待機時間)
        Adjust, // 音が鳴る間隔が指定間隔になっていると認識されている
        End, // 時間計測終了
    }
    /// <summary>
    /// Goes from Start to Adjust after one interval, then to End when the check finishes or Close
    /// is called.
    /// </summary>
    private Status status;

    public Text tapCountText;
    public SimpleBaseButton tapButton;

    private float startCheckTime;
    /// <summary>
    /// Advances with each recorded tap and feeds the counter text.
    /// </summary>
    private int checkCount; // Number of Taps
    /// <summary>
    /// Compared with the count of elapsed beats in Update, so each beat plays exactly one note.
    /// </summary>
    private int playSeCount; // SEを鳴らした回数
    private List<float> tapCountTimeList = new List<float>();

    private void Start()
    {
        Init();
    }

    private void Init()
    {
        // Tap行動は無効にする
        tapButton.SetInteractable(false);

        // チェック開始
        status = Status.Start;
        StartCoroutine(StartWaitProcess());

        // テキスト設定
        SetTapCheckCountText(checkCount);

        // 計測結果を空にする
        tapCountTimeList = new List<float>();
    }

    private void Update()
    {
        // チェック中
        if(status == Status.Adjust)
        {
            startCheckTime += Time.deltaTime;

            // The 50-second cap ends the check even if the player stops tapping.
            if(tapCountTimeList.Count >= CheckTotalCount || startCheckTime >= 50f)
            {
                // 判定終了
                status = Status.End;
                Debug.Log("tapCountTimeList:" + CasualUtils.JoinString(tapCountTimeList, ","));
                // 調整時間の集計(平均値で集計する)
                float adjustTime = CalcAverageTapCountTime();

                Debug.Log("adjustTime:" + adjustTime);


                var timingAdjustNumber = CasualUtils.CalcTimingAdjustSettingValue(adjustTime);

                // 一律で判定を早める
                timingAdjustNumber -= 3;

                // 数値格納
                UserData.TimingAdjustValue = timingAdjustNumber;

                // Tap行動は無効にする
                tapButton.SetInteractable(false);
                // 終了用処理
                StartCoroutine(EndProcess());
            }

            // Notes fall mid-beat: at 2.5 s elapsed the phase is 0.5 and floor(2.5 / 1) is 2, so
            // with playSeCount at 2 a note plays. The count becomes 3, which holds back further
            // notes until 3.5 s.
            var tapCountTimeNow = GetTapCountTimeNow();
            if (tapCountTimeNow >= CheckInterval / 2 && playSeCount <= Mathf.FloorToInt(startCheckTime / CheckInterval))
            {
                Dortefen.Sound.SoundManager.Instance.PlaySE("se_note2");
                playSeCount++;
            }
        }
    }

    private IEnumerator StartWaitProcess()
    {
        // Delay before measuring and note playback begin.
        yield return new WaitForSeconds(CheckInterval);

        status = Status.Adjust;

        // The tap stays disabled for two more seconds, so the notes at 0.5 s and 1.5 s play before
        // the player can tap.
        StartCoroutine(TapButtonActiveProcess());
    }

    private IEnumerator TapButtonActiveProcess()
    {
        yield return new WaitForSeconds(CheckInterval + CheckStartDelay);

        // Tapボタンを押せることを許可する
        tapButton.SetInteractable(true);
    }

    private void SetTapCheckCountText(int checkCount)
    {
        // For example, three taps show as 3/10.
        tapCountText.text = string.Format("{0}/{1}", checkCount, CheckTotalCount);
    }

    public void Tap()
    {
        // チェック中にしか計測が行えない
        if (status != Status.Adjust) { return; }
        // タップ禁止中は処理を中断
        if (tapButton.isButtonInteractable == false) { return; }

        // 一拍の時間を記録
        var oneTimingAdjust = GetOneTimingAdjustTime();
        tapCountTimeList.Add(oneTimingAdjust);

        checkCount += 1;
        SetTapCheckCountText(checkCount);
    }

    // 計測で呼ばれたときの記録している秒数を返す
    private float GetTapCountTimeNow()
    {
        // Phase within the current beat, from 0 up to 1 second.
        return startCheckTime % CheckInterval;
    }

    // 一拍分の秒数を返す
    private float GetOneTimingAdjustTime()
    {
        var time = GetTapCountTimeNow();
        // Offset from the mid-beat note: a tap at phase 0.6 gives +0.1 (late), and one at 0.4
        // gives −0.1 (early).
        var oneTiming = time - CheckInterval / 2;
        return oneTiming;
    }

    // タイミング調整設定用推奨値の計算をする為の過程で求められるTapを刻んだ時間の平均値を計算する
    private float CalcAverageTapCountTime()
    {
        float totalSum = 0;

        // The first tap is left out of the sum and of the divisor. Example: taps 0.3, 0.1, 0.1
        // give 0.2/2 = 0.1.
        for (int i = 0; i < tapCountTimeList.Count; i++)
        {
            // ゲーム開始の入力は取得を開始しているので外すをする
            if (i < 1) { continue; }

            totalSum += tapCountTimeList[i];
        }

        // With no tap after the first (the 50 s timeout), the average is 0.
        return tapCountTimeList.Count > 1 ? totalSum / (tapCountTimeList.Count - 1) : 0f;
    }

    private IEnumerator EndProcess()
    {
        // 完了判定を見せる
        yield return new WaitForSeconds(CheckInterval);

        // 完了通知を出して調整時間についての案内をする
        // 表示名は変わってしまうが挙動は変わらないのでプレハブは使い回す
        PopupManager.CreatePopup("UI_Popup_TimingSetting");
        // Switches the new popup to its completion layout; Close skips this step, so an aborted
        // check shows the plain settings popup.
        SingletonBehaviour<TimingSettingContentsView>.Instance.SetSettingCompleteText();
    }

    /// <summary>
    /// Stopping the coroutines cancels a pending button unlock or EndProcess, so the completion
    /// popup cannot appear as well.
    /// </summary>
    public void Close()
    {
        // 計測を終了させる
        status = Status.End;
        // コルーチン処理を止める
        StopAllCoroutines();

        // 終了用処理
        PopupManager.CreatePopup("UI_Popup_TimingSetting");
    }
}
