/*
 * Button component derived from SimpleBaseButton that exposes three public handlers, each with an
 * empty body.
 */
using UnityEngine;

using Dortefen.PageFlow;

public class RankersButton : SimpleBaseButton {

    public void OnCreateRankersClosed()
    {
    }

    public void OnShowCompetition()
    {
    }

    public void OnRankersGuidanceClose()
    {
    }
}
