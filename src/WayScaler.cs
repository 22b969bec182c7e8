/*
 * Scales, fades and blurs a UI image every frame according to its vertical distance from a base
 * center transform. Awake gives the image its own copy of a shared blur material, so blur changes
 * affect only this image; OnDestroy destroys that copy. Above the center, alpha fades to zero over
 * 15 units; at or below it, over 5 units. Blur grows as alpha drops, up to 0.01 when alpha reaches
 * 0.
 */
using UnityEngine;
using UnityEngine.UI;

//Mask枠用
public class WayScaler : MonoBehaviour
{
    const float MinSizeDistanceY = 6f;    //この値で星サイズが1.0f
    const float ScaleMagni = 0.9f;    //倍率（小さくなるを期待して）
    const float AlphaZeroDistanceY = 5f;
    const float AlphaZeroDistanceYUpper = 15f;
    const float BlurMax = 0.01f;

    public RectTransform baseCenterPositionTr;

    private RectTransform rtr;
    private Vector3 scale;
    private Image image;

    //各起動前にするセットアップ
    private void Awake()
    {
        rtr = GetComponent<RectTransform>();
        image = GetComponent<Image>();
        Material commonMat = ResourcesLoadUtil.GetCommonObj("Materials/UIBlur", false) as Material;
        image.material = new Material(commonMat);
        SetMaterialBlurDistance(0f);
    }

    private void OnDestroy()
    {
        // Destroys the per-instance material copy made in Awake.
        Destroy(image.material);
    }

    void Update()
    {
        float newScale = CalcScale();
        scale.x = newScale;
        scale.y = newScale;
        scale.z = newScale;
        rtr.localScale = scale;
    }

    //Scale計算
    //見てる中心からの距離に応じてScaleを小さくする
    //流れ：①Y距離計算→②Y距離糺す→③Scale計算
    private float CalcScale()
    {
        //①Y距離計算
        float distanceY = rtr.position.y - baseCenterPositionTr.position.y;
        //②Y距離糺す
        float clampDistanceY = Mathf.Clamp(distanceY, distanceY, MinSizeDistanceY);

        //UFOの上にある星
        float updateScale = 0f;
        if (distanceY > 0f)
        {
            // The clamp only caps the distance at 6, so above the center the scale falls from 1 to
            // 0 over 6 units: 3 units up gives 0.5, which becomes 0.45 after ScaleMagni.
            updateScale = 1f - (clampDistanceY / MinSizeDistanceY);

            //透明度
            float distanceAlphaY = Mathf.Abs(distanceY);
            distanceAlphaY = Mathf.Clamp(distanceAlphaY, 0f, AlphaZeroDistanceYUpper);
            // 7.5 units up gives alpha 0.5 and blur 0.005.
            float calcAlpha = 1 - (distanceAlphaY / AlphaZeroDistanceYUpper);
            Color color = image.color;
            color.a = calcAlpha;
            image.color = color;

            //blur
            float blurCalc = ((1f - calcAlpha) / 100f);
            SetMaterialBlurDistance(blurCalc);

        }
        //UFO含む、UFOの下にある星
        else
        {
            // Below the center the distance is negative, so the scale grows past 1: 3 units down
            // gives 1.5, then 1.35 after ScaleMagni, and from 4 units down it hits the 1.5 clamp.
            updateScale = 1f - (clampDistanceY / MinSizeDistanceY);

            //透明度
            float distanceAlphaY = Mathf.Abs(distanceY);
            distanceAlphaY = Mathf.Clamp(distanceAlphaY, 0f, AlphaZeroDistanceY);
            // 2.5 units below the center gives alpha 0.5 and blur 0.005.
            float calcAlpha = 1 - (distanceAlphaY / AlphaZeroDistanceY);
            Color color = image.color;
            color.a = calcAlpha;
            image.color = color;

            //blur
            float blurCalc = ((1f - calcAlpha) / 100f);
            SetMaterialBlurDistance(blurCalc);
        }
        //③Scale計算
        updateScale *= ScaleMagni;
        updateScale = Mathf.Clamp(updateScale, 0f, 1.5f);

        return updateScale;
    }

    //blur受け渡し
    private void SetMaterialBlurDistance(float blurDistance)
    {
        // Writes the "_Distance" property of this image's own material copy.
        image.material.SetFloat("_Distance", blurDistance);
    }
}
