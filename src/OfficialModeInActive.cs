/*
 * Hides its object in official mode; otherwise its active state is left as it is.
 */
using UnityEngine;

public class OfficialModeInActive : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            gameObject.SetActive(false);
        }
    }
}
