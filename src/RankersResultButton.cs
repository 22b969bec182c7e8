using UnityEngine;
using Dortefen.PageFlow;
using Dortefen.Fade;

public class RankersResultButton : SimpleBaseButton
{
}
