/*
 * Cycles through a list of UI objects, fading each CanvasGroup in, holding it, then fading it out.
 * Update accumulates time and, once a full cycle has passed, starts a fade coroutine for the
 * current entry and advances the index with wrap-around. With the defaults a cycle is 0.2 + 1 +
 * 0.2 = 1.4 seconds. Play sets every alpha to zero and primes the timer.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameObjectSwitchingInTime : MonoBehaviour
{
    public SwitchingGameObject[] switchingObjs;
    [SerializeField] public bool automaticStart = true;
    [SerializeField] public float fadeInterval = 0.2f;
    [SerializeField] public float waitInterval = 1f;

    private bool isStartSwitching;
    private int nowIndex;
    private float interval;

    //■■■■■■■■■■ 初期化系処理 ■■■■■■■■■■.

    public float swichingTotalTime
    {
        // One object's full showing, fade in, hold and fade out; it is also the spacing between
        // starts, so each fade-out ends as the next fade-in begins.
        get { return fadeInterval * 2f + waitInterval; }
    }

    [System.Serializable]
    public class SwitchingGameObject
    {
        public GameObject switchingGameObject;
        public CanvasGroup canvasGroup;
    }

    //■■■■■■■■■■ 更新処理 ■■■■■■■■■■.

    private void Start()
    {
        if (automaticStart)
        {
            Play();
        }
    }

    private void Update()
    {
        if (!isStartSwitching) return;

        interval += Time.deltaTime;

        if (interval >= swichingTotalTime)
        {
            // Subtracting instead of zeroing keeps the overshoot, so starts do not drift with
            // frame length; 1.45 s with a 1.4 s cycle carries 0.05 s over.
            interval -= swichingTotalTime;

            StartCoroutine(AlphaFadeInOutCoroutine(switchingObjs[nowIndex]));
            ChangeRepeatNowIndex();
        }
    }

    //■■■■■■■■■■ 自クラスメソッド ■■■■■■■■■■.

    public void Play()
    {
        // 時間系初期化.
        nowIndex = 0;
        isStartSwitching = true;
        // A full timer makes the next Update start the first fade at once instead of after one
        // cycle.
        interval = swichingTotalTime;

        foreach (SwitchingGameObject switchingObj in switchingObjs)
        {
            switchingObj.canvasGroup.alpha = 0f;
        }
    }

    //■■■■■■■■■■ 内部クラスメソッド ■■■■■■■■■■.
    private void ChangeRepeatNowIndex()
    {
        nowIndex++;
        if (nowIndex >= switchingObjs.Length) nowIndex = 0;
    }

    IEnumerator AlphaFadeInOutCoroutine(SwitchingGameObject switchingObj)
    {
        StartCoroutine(AlphaFadeCoroutine(switchingObj, true));
        // With the defaults the fade-out begins 1.2 s after the fade-in started and finishes at
        // 1.4 s.
        yield return new WaitForSeconds(fadeInterval + waitInterval);
        StartCoroutine(AlphaFadeCoroutine(switchingObj, false));
    }

    IEnumerator AlphaFadeCoroutine(SwitchingGameObject switchingObj, bool isFadeIn)
    {
        float fromAlpha;
        float toAlpha;

        if (isFadeIn)
        {
            fromAlpha = 0f;
            toAlpha = 1f;
        }
        else
        {
            fromAlpha = 1f;
            toAlpha = 0f;
        }

        float time = 0f;
        float alpha = 0f;
        while (true)
        {
            time += Time.deltaTime;
            // Lerp clamps its t, so alpha moves from fromAlpha to toAlpha over fadeInterval
            // seconds; fadeInterval 0.2 at time 0.1 gives 0.5.
            alpha = Mathf.Clamp01(Mathf.Lerp(fromAlpha, toAlpha, time / fadeInterval));

            // 不透明度を更新する
            switchingObj.canvasGroup.alpha = alpha;

            // The check follows the write, so the last frame sets the exact target alpha before
            // the loop ends.
            if (time >= fadeInterval)
            {
                break;
            }

            yield return null;
        }

    }
}
