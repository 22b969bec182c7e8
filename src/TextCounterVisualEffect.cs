/*
 * Counts a Text from a start value to an end value over a set time, optionally with a looping
 * sound, and reports through a C# callback and a UnityEvent. Play resets the timers and writes the
 * start value. Update then rewrites the text every countUpInterval seconds with the rounded
 * interpolated value until it equals the rounded end value, then stops the sound and fires both
 * notifications.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Text))]
public class TextCounterVisualEffect : MonoBehaviour
{
    public delegate void CompleteEvent();

    public float effectTime;
    public float startValue = 0f;
    public float endValue;

    [Header("CallBackEvent")]
    public UnityEvent completeUnityEvent;
    public CompleteEvent callBack;

    private bool isPlay = false;
    private float time = 0f;
    private float intervalTime = 0f;
    public float countUpInterval = 0.03f;

    Text text;
    string seNameNow;

    [ContextMenu("Debug")]
    public void Play()
    {
        Play(this.effectTime, this.startValue, this.endValue);
    }

    public void Play(float effectTime, float startValue, float endValue, bool isPlaySe = true, string seName = "se_numup")
    {
        seNameNow = seName;

        text = GetComponent<Text>();

        if (isPlaySe == true)
        {
            // While a count is still running, the looping sound under the current name is stopped
            // before it is started again.
            if (isPlay == true)
            {
                Dortefen.Sound.SoundManager.Instance.StopLoopSE(seNameNow);
            }

            Dortefen.Sound.SoundManager.Instance.PlaySE(seNameNow, true);
        }

        isPlay = true;
        time = 0;
        // Starting the interval timer full makes the first Update write a value at once.
        intervalTime = countUpInterval;
        this.effectTime = effectTime;
        this.startValue = startValue;
        this.endValue = endValue;

        text.text = startValue.ToString();

        // コールバック
        if (callBack != null)
        {
            // Both notifications also fire here at the start; callBack is cleared after its call,
            // so only one assigned after Play is left for completion.
            callBack();
            callBack = null;
        }

        if (completeUnityEvent != null)
        {
            completeUnityEvent.Invoke();
        }
    }

        // Update is called once per frame
    void Update()
    {
        if (isPlay == true)
        {
            time += Time.deltaTime;
            intervalTime += Time.deltaTime;

            if (intervalTime >= countUpInterval)
            {
                intervalTime -= countUpInterval;

                // num runs 0 to 1 over effectTime; 0 to 100 over 2 s gives 50 at 1 s. An
                // effectTime of 0 divides to infinity, clamps to 1 and jumps to the end on the
                // first tick.
                float num = Mathf.Clamp01(time / effectTime);
                int val = Mathf.RoundToInt(Mathf.Lerp(startValue, endValue, num));
                text.text = val.ToString();

                // The rounded int is compared with endValue rounded the same way, so counting also
                // stops when endValue has a fractional part.
                if (val == Mathf.RoundToInt(endValue))
                {
                    isPlay = false;
                    Debug.Log(gameObject.name);
                    Dortefen.Sound.SoundManager.Instance.StopLoopSE(seNameNow, true);

                    // コールバック
                    if (callBack != null)
                    {
                        callBack();
                        callBack = null;
                    }

                    if (completeUnityEvent != null)
                    {
                        completeUnityEvent.Invoke();
                    }
                }
            }
        }
    }

    void OnDestroy()
    {
        // The sound manager may already be gone during teardown, so the loop is stopped only while
        // it still exists.
        if (Dortefen.Sound.SoundManager.Instance != null)
        {
            Dortefen.Sound.SoundManager.Instance.StopLoopSE(seNameNow);
        }
    }
}
