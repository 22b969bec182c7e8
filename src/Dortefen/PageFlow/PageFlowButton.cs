/*
 * Forward navigation button: each press builds a fresh flow logic from the assigned TextAsset's
 * type name, copies the inspector settings onto it and asks PageFlowManager to run the transition
 * with the chosen fade and flow pattern.
 */
using UnityEngine;
using System;
using UnityEngine.Assertions;

namespace Dortefen.PageFlow {
    /// <summary>
    /// フローボタン
    /// </summary>
    public class PageFlowButton : ButtonBase {
        /// <summary>次Screen識別情報</summary>
        [SerializeField]
        protected string nextScreenId;
        /// <summary>遷移ロジック情報</summary>
        [SerializeField]
        private TextAsset flowLogic;
        /// <summary>遷移パターン</summary>
        [SerializeField]
        private PageFlowConst.PageFlowPattern flowPattern;
        /// <summary>共通ヘッダー表示/非表示</summary>
        [SerializeField]
        private bool isVisibleCommonHeader = true;
        /// <summary>共通メニュー表示/非表示</summary>
        [SerializeField]
        private bool isVisibleCommonMenu = true;
        /// <summary>バック遷移スタックにPush情報</summary>
        [SerializeField]
        private bool isStackBackFlow = true;
        /// <summary>画面遷移エフェクトの有効化</summary>
        [SerializeField]
        private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.AllFade;

        protected override void OnThisPress() {
            AbstractFlowLogic logic = null;
            if (this.flowLogic != null) {
                // A new instance is made on every press, so no state carries over between
                // transitions.
                logic = (AbstractFlowLogic)Activator.CreateInstance(Type.GetType(this.flowLogic.name));
                if (logic != null) {
                    logic.NextScreenId = this.nextScreenId;
                    logic.IsVisibleCommonHeader = this.isVisibleCommonHeader;
                    logic.IsVisibleCommonMenu = this.isVisibleCommonMenu;
                    logic.ButtonObject = this.gameObject;
                }
            }
            // Passes a null logic when no asset is assigned; isStackBackFlow decides whether this
            // transition goes on the back stack.
            PageFlowManager.Instance.Flow(logic, fadePattern, this.flowPattern, this.isStackBackFlow);
        }

    }
}
