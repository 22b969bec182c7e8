using UnityEngine;
using UnityEngine.UI;

namespace Dortefen.PageFlow {
    /// <summary>
    /// Base of the plain buttons, whose UI events call their public handlers. A handler goes on only
    /// when CheckTransition answers true.
    /// </summary>
    public class SimpleBaseButton : MonoBehaviour {
        /// <summary>Default guard against a double tap, in seconds.</summary>
        protected const float DefaultPressInterval = 0.3f;

        public bool isButtonInteractable = true;

        private float lastPressTime = float.MinValue;

        /// <summary>
        /// False while a page flow runs or while the button is not interactable. With
        /// isIntervalCheck, also false within interval seconds of the last accepted press.
        /// </summary>
        protected bool CheckTransition(bool isIntervalCheck = false, float interval = DefaultPressInterval) {
            if (PageFlowManager.Instance != null && PageFlowManager.Instance.IsFlowing()) {
                return false;
            }
            if (!this.isButtonInteractable) {
                return false;
            }
            float now = Time.realtimeSinceStartup;
            if (isIntervalCheck && now - this.lastPressTime < interval) {
                return false;
            }
            this.lastPressTime = now;
            return true;
        }

        public void SetInteractable(bool isInteractable) {
            this.isButtonInteractable = isInteractable;
            foreach (Button button in this.GetComponentsInChildren<Button>(true)) {
                button.interactable = isInteractable;
            }
        }
    }
}
