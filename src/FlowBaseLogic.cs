/*
 * Default transition logic. The pre step hides the footer ad and waits for any fade to finish, the
 * intermediate step only logs, and the post step waits for the fade again before showing the
 * footer ad through the overridable ViewAdBanner. SetCustomBackFlow lets subclasses push a
 * prepared back transition with the header and menu hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;

using Dortefen;
using Dortefen.PageFlow;
using Dortefen.Fade;
using Casual.Advertisements;
using AdManager = Casual.Advertisements.AdManager;

public class FlowBaseLogic : AbstractFlowLogic {

    public override IEnumerator ExecutePreProcess() {
        Debug.Log("FlowBaseLogic.preProcess(): start.");

        // The ad is hidden before waiting, so it stays hidden through the whole fade.
        AdManager.Instance.DisableAd(AdManager.AdType.Footer);

        while (FadeManager.Instance.IsFade()) {
            yield return null;
        }
        Debug.Log("FlowBaseLogic.preProcess(): end.");
        yield return null;
    }

    public override IEnumerator ExecuteIntermediateProcess() {
        Debug.Log("FlowBaseLogic.intermediateProcess(): start.");
        Debug.Log("FlowBaseLogic.intermediateProcess(): end.");
        yield return null;
    }

    public override IEnumerator ExecutePostProcess() {
        Debug.Log("FlowBaseLogic.postProcess(): start.");
        Debug.Log("FlowBaseLogic.postProcess(): end.");

        // When run by Unity's coroutine scheduler, yielding the enumerator runs ViewAdBanner to
        // the end before this step finishes.
        yield return this.ViewAdBanner();

    }

    public virtual IEnumerator ViewAdBanner() {
        while (FadeManager.Instance.IsFade()) {
			yield return null;
		}

        AdManager.Instance.EnableAd(AdManager.AdType.Footer);
        yield return null;
    }

    /// <summary>
    /// 汎用的な戻る遷移
    /// </summary>
    /// <param name="logic"></param>
    /// <param name="nextSceenId"></param>
    /// <param name="fadePattern"></param>
    /// <param name="pageFlowPattern"></param>
    protected virtual void SetCustomBackFlow(AbstractFlowLogic logic, string nextSceenId, PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.AllFade, PageFlowConst.PageFlowPattern pageFlowPattern = PageFlowConst.PageFlowPattern.Normal) {
        logic.NextScreenId = nextSceenId;
        logic.IsVisibleCommonHeader = false;
        logic.IsVisibleCommonMenu = false;

        // logic must not be null; its fields are set above before it is pushed, so the stored
        // entry carries them.
        BackFlowInfoManager.Instance.PushCustomBackFlowStack(logic, fadePattern, pageFlowPattern);
    }
}
