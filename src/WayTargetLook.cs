/*
 * Keeps this rect locked horizontally to a target, preserving the X gap measured in Start, while
 * its Y and Z stay as they are.
 */
using UnityEngine;

public class WayTargetLook : MonoBehaviour
{
    public Transform lookTarget;    //見る場所
    RectTransform rtr;
    float  offsetWayPositionX;

    void Start ()
    {
        rtr = GetComponent<RectTransform>();
        offsetWayPositionX = lookTarget.position.x - rtr.position.x;
	}

    void Update ()
    {
        UpdatePositionX();
    }

    //x位置更新
    private void UpdatePositionX()
    {
        Vector3 position = rtr.position;
        position.x = lookTarget.position.x - offsetWayPositionX;
        rtr.position = position;
    }
}
