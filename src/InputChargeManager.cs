/*
 * Counts how many taps are held and tells the disk controller whenever a release leaves none held.
 * The clamp keeps extra releases from pushing the count below zero.
 */
using UnityEngine;

public class InputChargeManager : SingletonBehaviour<InputChargeManager>
{
    public int chargeCount;

    public void Init()
    {
        chargeCount = 0;
    }

    public void TapDown()
    {
        chargeCount += 1;
    }

    public void TapUp()
    {
        chargeCount -= 1;
        chargeCount = Mathf.Clamp(chargeCount, 0, chargeCount);

        if (!IsCharge())
        {
            SingletonBehaviour<DiskController>.Instance.TapUp();
        }
    }

    public bool IsCharge()
    {
        return chargeCount > 0;
    }
}
