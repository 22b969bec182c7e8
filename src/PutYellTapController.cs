/*
 * Singleton that tracks whether the shout button is held: pointer-down sets the flag, pointer-up
 * clears it.
 */
using UnityEngine;

/// <summary>叫びボタン用管理コントローラー</summary>
public class PutYellTapController : SingletonBehaviour<PutYellTapController>
{
    public void OnPutYellTapDown()
    {
        isTapDown = true;
    }

    public void OnPutYellTapUp()
    {
        isTapDown = false;
    }
    private bool isTapDown;

    public bool IsTapDown()
    {
        return isTapDown;
    }
}
