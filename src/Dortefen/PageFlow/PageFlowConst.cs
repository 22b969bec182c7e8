/*
 * Constants for page flow: fade and flow patterns, button sound choices, and resource folder paths
 * and prefab name prefixes for screen assets.
 */
using UnityEngine;

namespace Dortefen.PageFlow {
    // ゲーム用定数定義
    public class PageFlowConst {

        // 遷移（物理的なもの）

        public enum PageFlowFadePattern {
            // アニメーションなし
            None = 0, 
            // 今のを暗転 → 次のを明転
            AllFade = 2, 
            // 長めのフェード
            SlowAllFade = 3, 
        }

        /// <summary>
        /// Normal is 0, the default for unset serialized fields on the buttons.
        /// </summary>
        public enum PageFlowPattern {
            // 通常遷移
			Normal = 0,
            // 現在のScreenを非表示
            ScreenDisable = 1,
            // バックストップのScreen：表示
            BackScreenActive = 2,
        }

        /// <summary>
        /// ButtonBase.PlayButtonSE maps Decide, Cancel and Decide2 to sound manager calls; None
        /// plays nothing.
        /// </summary>
        public enum ButtonPressSE
        {
            None    = 0x0,       // SeNone
            Decide  = 0x1,       // Decide1
            Cancel  = 0x2,       // Cancel
            Decide2 = 0x3,       // Decide2
        }

        // リソースパス
        public const string UIResourcePath = "";
        /// <summary>
        /// Each folder path builds on UIResourcePathScreen, so changing the root changes all of
        /// them, Popup included.
        /// </summary>
        public const string UIResourcePathScreen = UIResourcePath + "Screen/";
        public const string UIResourcePathScreenUI = UIResourcePathScreen + "UI/";
        public const string UIResourcePathScreenMain = UIResourcePathScreen + "Main/";
        public const string UIResourcePathScreenBG = UIResourcePathScreen + "BG/";
        public const string UIResourcePathPopup = UIResourcePathScreen + "Popup/";
        //Prefab名の割当ある場合は、この割り当てのこと
        public const string UIPrefabNamePrefixScreenUI = "UI_";
        public const string UIPrefabNamePrefixScreeMain = "Main_";
        public const string UIPrefabNamePrefixScreenBG = "BG_";
    }
}
