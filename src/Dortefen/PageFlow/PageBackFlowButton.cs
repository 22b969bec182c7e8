/*
 * Back button: if the back stack has entries it pops one through BackFlowInfoManager. Otherwise it
 * runs a forward transition configured in the inspector, the same way PageFlowButton does.
 */
using System;
using UnityEngine;
using UnityEngine.Assertions;

using Casual.Advertisements;
using Dortefen.Fade;

namespace Dortefen.PageFlow {
    /// <summary>
    /// 戻る専用ボタン
    /// </summary>
    public class PageBackFlowButton : ButtonBase {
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
        /// <summary>画面遷移エフェクトの有効化</summary>
        [SerializeField]
        private PageFlowConst.PageFlowFadePattern fadePattern = PageFlowConst.PageFlowFadePattern.AllFade;

        protected override void OnThisPress() {
            if (BackFlowInfoManager.Instance.ExistBackStack()) {
                BackFlowInfoManager.Instance.BackFlow();
            }
            else {
                AbstractFlowLogic logic = null;

                if (this.flowLogic != null) {
                    // Type.GetType uses the TextAsset's name as the type name. A namespaced logic
                    // class needs a qualified name here, or the lookup returns null and the cast
                    // path fails.
                    logic = (AbstractFlowLogic)Activator.CreateInstance(Type.GetType(this.flowLogic.name));
                    if (logic != null) {
                        logic.NextScreenId = this.nextScreenId;
                        logic.IsVisibleCommonHeader = this.isVisibleCommonHeader;
                        logic.IsVisibleCommonMenu = this.isVisibleCommonMenu;
                        logic.ButtonObject = this.gameObject;
                    }
                }

                // logic stays null when no flowLogic asset is set; the back-stack argument is
                // always true here, unlike the setting on PageFlowButton.
                PageFlowManager.Instance.Flow(logic, fadePattern, this.flowPattern, true);
            }
        }
    }
}
