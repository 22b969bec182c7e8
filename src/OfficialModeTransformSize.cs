/*
 * Sets the attached RectTransform's sizeDelta once at Start, using officialModeSize in official
 * mode and defaultSize otherwise.
 */
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class OfficialModeTransformSize : MonoBehaviour
{
    public Vector2 defaultSize;
    public Vector2 officialModeSize;

    // Use this for initialization
    void Start()
    {
        Vector2 size = defaultSize;
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            size = officialModeSize;
        }

        GetComponent<RectTransform>().sizeDelta = size;
    }
}
