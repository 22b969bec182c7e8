/*
 * Abstract base for one screen transition: it holds the target screen id, the button that started
 * it, flags for the shared header and menu, and three wait flags, and it declares three coroutine
 * steps: pre, intermediate and post. The buttons in this document create a subclass by reflection
 * from a TextAsset's name, or take a ready instance. They fill NextScreenId, the header and menu
 * flags and ButtonObject through the properties, then pass the object to
 * PageFlowManager.Instance.Flow. The class is not a MonoBehaviour, so it is built with Activator
 * or new rather than added to a GameObject.
 */
using UnityEngine;
using System.Collections;

namespace Dortefen.PageFlow {
    /// <summary>
    /// Subclasses implement the three coroutines; FlowBaseLogic uses the pre step to hide a footer
    /// ad and the post step to show it again.
    /// </summary>
    public abstract class AbstractFlowLogic {
        /// <summary>MonoBehaviourオブジェクト</summary>
        [SerializeField]
        private MonoBehaviour monoBehaviourObject;
        /// <summary>次Screen識別情報</summary>
        [SerializeField]
        private string nextScreenId;
        /// <summary>ボタンオブジェクト</summary>
        [SerializeField]
        private GameObject buttonObject;
        /// <summary>遷移前処理待ちフラグ</summary>
        [SerializeField]
        protected bool isPreProcessWait;
        /// <summary>遷移中間処理待ちフラグ</summary>
        [SerializeField]
        protected bool isIntermediateProcessWait;
        /// <summary>遷移後処理待ちフラグ</summary>
        [SerializeField]
        protected bool isPostProcessWait;

        /// <summary>
        /// 遷移前処理コルーチン
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerator ExecutePreProcess();
        /// <summary>
        /// 遷移中間処理コルーチン
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerator ExecuteIntermediateProcess();
        /// <summary>
        /// 遷移後処理コルーチン
        /// </summary>
        /// <returns></returns>
        public abstract IEnumerator ExecutePostProcess();

        /// <summary>画面共通ヘッダー表示/非表示</summary>
        [SerializeField]
        protected bool isVisibleCommonHeader = true;
        /// <summary>画面共通メニュー表示/非表示</summary>
        [SerializeField]
        protected bool isVisibleCommonMenu = true;

        #region プロパティ

        /// <summary>
        /// MonoBehaviourオブジェクト
        /// </summary>
        public MonoBehaviour MonoBehaviourObject {
            get { return this.monoBehaviourObject; }
            set { this.monoBehaviourObject = value; }
        }
        /// <summary>
        /// 次Screen識別情報
        /// </summary>
        public string NextScreenId {
            // Buttons copy their serialized screen id here; PageMultiFlowButton passes
            // string.Empty unless SetFlowData supplied another id.
            get { return this.nextScreenId; }
            set { this.nextScreenId = value; }
        }
        /// <summary>
        /// ボタンオブジェクト
        /// </summary>
        public GameObject ButtonObject {
            // Buttons set this to their own GameObject, so a subclass can tell which button
            // started the transition.
            get { return this.buttonObject; }
            set { this.buttonObject = value; }
        }
        /// <summary>
        /// 遷移前処理待ちフラグ
        /// </summary>
        public bool IsPreProcessWait {
            get { return this.isPreProcessWait; }
            set { this.isPreProcessWait = value; }
        }
        /// <summary>
        /// 遷移中間処理待ちフラグ
        /// </summary>
        public bool IsIntermediateProcessWait {
            get { return this.isIntermediateProcessWait; }
            set { this.isIntermediateProcessWait = value; }
        }
        /// <summary>
        /// 遷移後処理待ちフラグ
        /// </summary>
        public bool IsPostProcessWait {
            get { return this.isPostProcessWait; }
            set { this.isPostProcessWait = value; }
        }
        /// <summary>
        /// 画面共通ヘッダー表示/非表示
        /// </summary>
        public bool IsVisibleCommonHeader {
            // Both flags default to true; PageMultiFlowButton and FlowBaseLogic.SetCustomBackFlow
            // set them to false.
            get { return this.isVisibleCommonHeader; }
            set { this.isVisibleCommonHeader = value; }
        }
        /// <summary>
        /// 画面共通メニュー表示/非表示
        /// </summary>
        public bool IsVisibleCommonMenu {
            get { return this.isVisibleCommonMenu; }
            set { this.isVisibleCommonMenu = value; }
        }
        #endregion
    }
}
