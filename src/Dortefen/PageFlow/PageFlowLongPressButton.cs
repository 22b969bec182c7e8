/*
 * Flow button that navigates only on a long press: Start turns on long-press mode, a normal press
 * does nothing, and the long-press hook runs PageFlowButton's transition.
 */
using UnityEngine;
using UnityEngine.Assertions;

namespace Dortefen.PageFlow {
    public class PageFlowLongPressButton : PageFlowButton {
        protected override void Start() {
            base.Start();
            this.IsEnabledLongPress = true;
        }

        protected override void OnThisPress() { }

        protected override void OnThisLongPress() {
            base.OnThisLongPress();
            base.OnThisPress();
        }

    }
}
