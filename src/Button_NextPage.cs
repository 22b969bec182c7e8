/*
 * Advances the story page only once the story text has finished displaying, so taps while text is
 * still appearing do nothing.
 */
using UnityEngine;

/// <summary>
/// 次のページへ進むためのボタンクラス
/// </summary>
public class Button_NextPage : MonoBehaviour {
    /// <summary>
    ///  次ページへボタン
    /// </summary>
    public void ProgressNextPage()
    {
        if (SingletonBehaviour<StoryTextController>.Instance.isCompleteDisplayText)
        {
            SingletonBehaviour<StoryContentsView>.Instance.ProgressPage();
        }
    }
}
