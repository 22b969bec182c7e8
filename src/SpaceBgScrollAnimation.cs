/*
 * Moves a transform back and forth along X every frame, sliding from the start X to the end X and
 * then jumping back to the start, so a background scrolls in an endless loop.
 */
using UnityEngine;

/// <summary>
/// 背景流れアニメーション
/// </summary>
public class SpaceBgScrollAnimation : MonoBehaviour
{
    public Transform targetObj;
    public float startPositionX;
    public float endPositionX;
    public float startT;

    public float scroll_speed = 1f;
    private float time;

    // 静的なベクトルを用意しておく
    private static Vector2 vector = Vector2.zero;

    // 引数をベクトルに格納して返す
    public static Vector2 GetVector2(float x, float y )
    {
        vector.x = x;
        vector.y = y;
        return vector;  // ベクトルを返す
    }

    void Update()
    {
        time += Time.deltaTime;

        // startT shifts the loop's phase: with startT 0.5 and speed 1, t starts at 0.5 and wraps
        // to 0 after half a second.
        float t = Mathf.Repeat(time * scroll_speed + startT, 1f);

        targetObj.localPosition = GetVector2( Mathf.Lerp(startPositionX, endPositionX, t), targetObj.localPosition.y );
    }
}
