/*
 * Forwards a tap on its object to the timing adjust view's Tap.
 */
using UnityEngine;

/// <summary>タイミング調整用コントローラー</summary>
public class TimingAdjustTapController : MonoBehaviour
{
    public void OnTap()
    {
        TimingAdjustContentsView.Instance.Tap();
    }
}
