/*
 * Starts the first transition, to firstScreenId, with a full fade and the common header and menu
 * hidden.
 */
using UnityEngine;

namespace Dortefen.PageFlow {
    /// <summary>
    /// The first flow after start-up: to the title screen.
    /// </summary>
    public class PageFlowEntryPoint : SingletonBehaviour<PageFlowEntryPoint> {
        [SerializeField]
        private string firstScreenId = "Title";

        public void FirstFlow() {
            AbstractFlowLogic logic = new FlowLogic_Common_NonBanner();
            logic.NextScreenId = this.firstScreenId;
            logic.IsVisibleCommonHeader = false;
            logic.IsVisibleCommonMenu = false;
            // False, so this flow leaves nothing for the back button to return to.
            PageFlowManager.Instance.Flow(logic, PageFlowConst.PageFlowFadePattern.AllFade, PageFlowConst.PageFlowPattern.Normal, false);
        }
    }
}
