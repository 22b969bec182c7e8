/*
 * Moves a particle object toward the UFO at moveMagni world units per second, based on the
 * selector's vertical page. When the page is past the current stage, the particle snaps onto the
 * UFO and shows only within 0.1 page of NowStageID. Otherwise it trails the UFO and stays visible.
 */
using UnityEngine;

/// <summary>
/// Ufo用パーティクル
/// </summary>
public class UfoParticleController : MonoBehaviour
{
    public GameObject ufoParticleObj;
    public ScrollSnapSelector scrollSnapSelector;
    public Transform targeUfoObj;
    public float moveMagni = 2f;

    // 静的なベクトルを用意しておく
    private static Vector3 vector = Vector2.zero;

    // 引数をベクトルに格納して返す
    public static Vector3 GetVector3(float x, float y, float z)
    {
        vector.x = x;
        vector.y = y;
        vector.z = z;
        return vector;  // ベクトルを返す
    }

    void Update()
    {
        float page = scrollSnapSelector.GetPageToFloat().y;

        float moveDist = Time.deltaTime * moveMagni;

        //一番上の星の上
        if (page > UserData.NowStageID - 1)
        {
            ufoParticleObj.transform.position = targeUfoObj.position;
            float distance = Mathf.Abs(page - UserData.NowStageID);

            // With NowStageID 3, page 2.95 (distance 0.05) shows the particle, while page 2.5
            // (distance 0.5) hides it.
            if (distance <= 0.1f)
            {
                ufoParticleObj.SetActive(true);
            }
            else
            {
                ufoParticleObj.SetActive(false);
            }
        }
        else
        {
            ufoParticleObj.transform.position = Vector3.MoveTowards(ufoParticleObj.transform.position, targeUfoObj.position, moveDist);
            ufoParticleObj.SetActive(true);
        }
    }
}
