/*
 * Flow button whose logic and target screen can be set at runtime. It always hides the shared
 * header and menu, and otherwise hands off to PageFlowManager like PageFlowButton.
 */
using UnityEngine;
using System;
using UnityEngine.Assertions;

namespace Dortefen.PageFlow {
    /// <summary>
    /// フローボタン
    /// </summary>
    public class PageMultiFlowButton : ButtonBase {
        /// <summary>遷移ロジック情報</summary>
        [SerializeField]
        private TextAsset flowLogic;
        /// <summary>画面遷移エフェクトの有効化</summary>
        [SerializeField]
        private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.AllFade;
        /// <summary>遷移パターン</summary>
        [SerializeField]
        private PageFlowConst.PageFlowPattern flowPattern;
        /// <summary>バック遷移スタックにPush情報</summary>
        [SerializeField]
        private bool isStackBackFlow = true;

        /// <summary>次Screen識別情報</summary>
        private string nextScreenId = string.Empty;
        /// <summary>動的に変わるFlowLogic</summary>
        private AbstractFlowLogic dynamicFlowLogic;

        /// <summary>
        /// Call before the press; until then nextScreenId is string.Empty and a new logic is built
        /// from the TextAsset.
        /// </summary>
        public void SetFlowData(AbstractFlowLogic dynamicFlowLogic, string nextScreenId) {
            this.dynamicFlowLogic = dynamicFlowLogic;
            this.nextScreenId = nextScreenId;
        }

        protected override void OnThisPress() {
            AbstractFlowLogic logic = null;
            // The dynamic logic is used only when a flowLogic asset is also assigned; without one,
            // logic stays null even after SetFlowData.
            if (this.flowLogic != null) {
                // SetFlowDatコールしていたら、dynamicFlowLogicを優先する
                if (this.dynamicFlowLogic != null) {
                    // The same dynamic instance is reused and has its properties overwritten on
                    // every press.
                    logic = this.dynamicFlowLogic;
                }
                else {
                    logic = (AbstractFlowLogic)Activator.CreateInstance(Type.GetType(this.flowLogic.name));
                }

                if (logic != null) {
                    logic.NextScreenId = this.nextScreenId;
                    logic.IsVisibleCommonHeader = false;
                    logic.IsVisibleCommonMenu = false;
                    logic.ButtonObject = this.gameObject;
                }
            }

            PageFlowManager.Instance.Flow(logic, fadePattern, this.flowPattern, this.isStackBackFlow);
        }

    }
}
