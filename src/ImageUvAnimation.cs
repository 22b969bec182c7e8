/*
 * Scrolls a RawImage's texture by moving its UV rect offset each frame, keeping the width and
 * height copied in Awake. Offsets wrap into 0 to 1; time 3, divV.x 2 and scrollSpeed.x 1 give 1.5,
 * wrapped to 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageUvAnimation : MonoBehaviour
{
    public RawImage target;
    public Vector2 scrollSpeed = new Vector2(1.0f, 1.0f);
    public Vector2 divV = new Vector2(1.0f, 1.0f);
    private float time = 0f;
    private Rect rect;

    private static Vector2 vector = new Vector2();
    public static Vector2 GetVector2(float x, float y)
    {
        vector.x = x;
        vector.y = y;
        return vector;
    }

    void Awake()
    {
        rect = target.uvRect;
    }

    // Update is called once per frame
    void Update()
    {
        Uv();
    }

    void Uv()
    {
        time += Time.deltaTime;

        float x = Mathf.Repeat(time / divV.x * scrollSpeed.x, 1);
        float y = Mathf.Repeat(time / divV.y * scrollSpeed.y, 1);
        rect.x = x;
        rect.y = y;
        target.uvRect = rect;
    }
}
