/*
 * Base behaviour for page-flow buttons. It turns clicks or held presses into one call to
 * OnThisPress or OnThisLongPress, and plays the configured sound first through PageFlowManager's
 * sound manager. OnPress(true/false) tracks holds, CallOnClick or OnClick runs the press, and
 * Update fires the long press once the hold time passes. SetInteractable dims or restores every
 * Image, RawImage and Text under the button. It also toggles Button.interactable. A static cache
 * keeps each graphic's first-seen color so that repeated dimming does not stack.
 */
using System.Collections.Generic;
using UnityEngine;
using Dortefen.Fade;

using Dortefen.Localize;

namespace Dortefen.PageFlow {
    public abstract class ButtonBase : MonoBehaviour {
        /// <summary>ボタン押下のSE再生</summary>
        [SerializeField]
        protected PageFlowConst.ButtonPressSE buttonPressSE = PageFlowConst.ButtonPressSE.Decide;
        /// <summary>ボタン押すと画面が開くだけのボタンか</summary>
        protected bool isEnabledOnePress;

        /// <summary>ボタン押下許可フラグ</summary>
        private bool isEnabledPress = true;
        /// <summary>ボタン一度押下許可フラグ</summary>
        private bool isValidPress = true;
        /// <summary>ロングプレス有効フラグ</summary>
        private bool isEnabledLongPress;
        /// <summary>ロングプレス有効時間</summary>
        protected float longPressDuration = 0.5f;
        /// <summary>ロングプレス最後に押下した時間</summary>
        private float longPressLastTime;
        /// <summary>ロングプレス有効中フラグ</summary>
        private bool isLongPress;
        /// <summary>非押下時の明るさ</summary>
        private float transparent = 2.0f;
        /// <summary>タップされたボタンのオブジェクト名</summary>
        private string tapObjectName;

        /// <summary>
        /// Every ButtonBase on this GameObject, including this one; filled in Start, so OnPress and
        /// Update need Start to have run first.
        /// </summary>
        private ButtonBase[] buttonBaseComponents;
        /// <summary>
        /// Static and shared by all buttons, keyed by component instance id; it keeps the color
        /// first seen, so restoring returns to that color even after several dim calls.
        /// </summary>
        private static IDictionary<int, Color32> objColor;

        public bool IsEnabledPress {
            get { return this.isEnabledPress; }
            set { this.isEnabledPress = value; }
        }

        public bool IsEnabledLongPress {
            get { return this.isEnabledLongPress; }
            set { this.isEnabledLongPress = value; }
        }

        protected abstract void OnThisPress();

        protected virtual void Start() {
            this.buttonBaseComponents = this.GetComponents<ButtonBase>();
        }

        /// <summary>
        /// isDown true starts a hold only in long-press mode and turns pressing back on for sibling
        /// components that an earlier long press turned off; isDown false cancels a pending hold.
        /// </summary>
        public void OnPress(bool isDown) {
            if (isDown) {
                if (isEnabledLongPress) {
                    this.isLongPress = true;
                    this.longPressLastTime = Time.realtimeSinceStartup;
                    //他のコンポーネントの押下を有効にする
                    foreach (ButtonBase buttonBase in this.buttonBaseComponents) {
                        buttonBase.IsEnabledPress = true;
                    }
                }
            } else {
                this.isLongPress = false;
            }
        }

        /// <summary>
        /// In long-press mode a click triggers the press only while isLongPress is still set,
        /// meaning the hold timer has not fired and no release cleared it; the flag is then reset.
        /// Otherwise it runs when isEnabledPress allows it.
        /// </summary>
        private void OnClick() {
            if (isEnabledLongPress) {
                if (isLongPress) {
                    PlayButtonSE();
                    OnPressProcess();
                }
                this.isLongPress = false;
            } else if (this.isEnabledPress) {
                PlayButtonSE();
                OnPressProcess();
            }
        }

        protected virtual void Update() {
            // realtimeSinceStartup ignores Time.timeScale. Example: pressed at 10.0 with a
            // duration of 0.5, the long press fires on the first Update after 10.5, exactly once,
            // because isLongPress is cleared.
            if (this.isEnabledLongPress && this.isLongPress && Time.realtimeSinceStartup - this.longPressLastTime > this.longPressDuration) {
                OnThisLongPress();
                this.isLongPress = false;
                //他のコンポーネントの押下を無効にする
                foreach (ButtonBase buttonBase in this.buttonBaseComponents) {
                    buttonBase.IsEnabledPress = false;
                }
            }
        }

        private void OnPressProcess() {
            // In one-press mode isValidPress is never set back to true here, so OnThisPress runs
            // only once for the life of the component.
            if (this.isEnabledOnePress) {
                if (this.isValidPress) {
                    this.isValidPress = false;
                    OnThisPress();
                }
            } else {
                OnThisPress();
            }
        }

        protected virtual void OnThisLongPress() { }

        private void PlayButtonSE() {
            PlayButtonSE(this.buttonPressSE);
        }

        protected void PlayButtonSE(PageFlowConst.ButtonPressSE se) {
            // ButtonPressSE.None matches no case, so no sound plays.
            switch (se) {
            case PageFlowConst.ButtonPressSE.Decide:
                PageFlowManager.Instance.pageFlowSoundManager.PlayButtonSEDecide();
                break;
            case PageFlowConst.ButtonPressSE.Cancel:
                PageFlowManager.Instance.pageFlowSoundManager.PlayButtonSECancel();
                break;
            case PageFlowConst.ButtonPressSE.Decide2:
                PageFlowManager.Instance.pageFlowSoundManager.PlayButtonSEDecide2();
                break;
            }
        }

        public void CallOnClick() {
            OnClick();
        }

        public void SetInteractable(bool isInteractable) {
            this.SetInteractable(this.gameObject, isInteractable);
        }

        /// <summary>
        /// For each direct child it recurses into that child's children, then applies to the child,
        /// and finally applies to the root, so every object in the hierarchy is handled once.
        /// </summary>
        private void SetInteractable(GameObject gameObject, bool isInteractable) {
            foreach (Transform transform in gameObject.transform) {
                for (int i = 0; i < transform.childCount;i++ ) {
                    this.SetInteractable(transform.GetChild(i).gameObject, isInteractable);
                }
                this.SetInteractableObject(transform.gameObject, isInteractable);
            }
            this.SetInteractableObject(gameObject, isInteractable);
        }

        private void SetInteractableObject(GameObject gameObject, bool isInteractable) {
            if (objColor == null) {
                objColor = new Dictionary<int, Color32>();
            }

            var image = gameObject.GetComponent<UnityEngine.UI.Image>();
            if (image != null) {
                Color32 color = image.color;
                // TryGetValue overwrites color, so a cached color wins over the current one; on a
                // miss, the current color is stored and used.
                if (!objColor.TryGetValue(image.GetInstanceID(), out color)) {
                    objColor.Add(image.GetInstanceID(), color = image.color);
                }
                image.color = isInteractable ? color : this.GetHarfColor32(color);
            }

            var rawImage = gameObject.GetComponent<UnityEngine.UI.RawImage>();
            if (rawImage != null) {
                Color32 color = rawImage.color;
                if (!objColor.TryGetValue(rawImage.GetInstanceID(), out color)) {
                    objColor.Add(rawImage.GetInstanceID(), color = rawImage.color);
                }
                rawImage.color = isInteractable ? color : this.GetHarfColor32(color);
            }

            var text = gameObject.GetComponent<UnityEngine.UI.Text>();
            if (text != null) {
                Color32 color = text.color;
                if (!objColor.TryGetValue(text.GetInstanceID(), out color)) {
                    objColor.Add(text.GetInstanceID(), color = text.color);
                }
                text.color = isInteractable ? color : this.GetHarfColor32(color);
            }

            var button = gameObject.GetComponent<UnityEngine.UI.Button>();
            if (button != null) {
                button.interactable = isInteractable;
            }
        }

        /// <summary>
        /// Divides RGB by transparent (2.0) and keeps alpha; the byte cast truncates. Example:
        /// (200, 100, 51, 255) becomes (100, 50, 25, 255).
        /// </summary>
        private Color32 GetHarfColor32(Color32 color) {
            Color32 harfColor = new Color32 {
                a = color.a,
                r = (byte)(color.r / this.transparent),
                g = (byte)(color.g / this.transparent),
                b = (byte)(color.b / this.transparent)
            };

            return harfColor;
        }
    }
}
