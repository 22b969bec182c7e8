using System.Collections.Generic;

namespace Dortefen.PageFlow {
    /// <summary>
    /// The history for the back button: each entry is the flow that returns to an earlier screen.
    /// </summary>
    public class BackFlowInfoManager {
        private class BackFlowInfo {
            public AbstractFlowLogic logic;
            public PageFlowConst.PageFlowFadePattern fadePattern;
            public PageFlowConst.PageFlowPattern flowPattern;
        }

        private static BackFlowInfoManager instance;

        private readonly Stack<BackFlowInfo> backFlowStack = new Stack<BackFlowInfo>();

        public static BackFlowInfoManager Instance {
            get {
                if (instance == null) {
                    instance = new BackFlowInfoManager();
                }
                return instance;
            }
        }

        public void PushCustomBackFlowStack(AbstractFlowLogic logic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern flowPattern) {
            this.backFlowStack.Push(new BackFlowInfo { logic = logic, fadePattern = fadePattern, flowPattern = flowPattern });
        }

        public bool ExistBackStack() {
            return this.backFlowStack.Count > 0;
        }

        /// <summary>
        /// Runs the newest entry; the flow back is not recorded again.
        /// </summary>
        public void BackFlow() {
            if (!PageFlowManager.Instance.IsFlowing() && ExistBackStack()) {
                BackFlowInfo info = this.backFlowStack.Pop();
                PageFlowManager.Instance.Flow(info.logic, info.fadePattern, info.flowPattern, false);
            }
        }
    }
}
