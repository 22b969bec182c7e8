using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// リザルトゲーム部分
/// </summary>
public class RankersResultContensView : SingletonBehaviour<RankersResultContensView>
{
}
