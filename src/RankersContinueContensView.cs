/*
 * Shows how many Rankers plays remain, computed as 1 minus rankersPlayCount; with no plays yet,
 * the text shows 1.
 */
using Dortefen.Localize;
using UnityEngine;
using UnityEngine.UI;

public class RankersContinueContensView : MonoBehaviour
{
    public Text rankersProceedText = null;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        // Rankersの残りプレイ回数算出
        int rankersProceedCount = 1 - RankersData.rankersPlayCount;
        rankersProceedText.text = string.Format(Localization.Get("rankers_continue_proceed"), rankersProceedCount.ToString());
    }
}
