/*
 * Shows its object in official mode and hides it otherwise, checked once at Start.
 */
using UnityEngine;

public class OfficialModeActive : MonoBehaviour
{
    private void Start()
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
