/*
 * Sets the attached Text once at Start to the localized string for one of two keys: the
 * official-mode key when that mode is on, otherwise the default key.
 */
using Dortefen.Localize;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class OfficialModeLocalizeText : MonoBehaviour
{
    public string defaultLocalizeKey;
    public string officialModeLocalizeKey;

    // Use this for initialization
    void Start()
    {
        string localizeKey = defaultLocalizeKey;
        if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
        {
            localizeKey = officialModeLocalizeKey;
        }

        GetComponent<Text>().text = Localization.Get(localizeKey);
    }
}
