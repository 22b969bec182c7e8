using UnityEngine;
using UnityEngine.UI;

namespace Dortefen.Fade {
    /// <summary>
    /// Fades the screen cover in (to clear) or out (to dark) over the given seconds. Runs on
    /// unscaled time, so a fade ends while the game is paused too.
    /// </summary>
    public class FadeManager : SingletonBehaviour<FadeManager> {
        public enum FadeType {
            In,
            Out,
        }

        /// <summary>The covers over the screen; their alpha follows the fade.</summary>
        public Image[] fadeImages = new Image[0];

        private float fadeTime;
        private float elapsedTime;
        private bool isFading;
        private FadeType fadeType;

        public void PlayAll(FadeType type, float seconds) {
            this.fadeType = type;
            this.fadeTime = seconds;
            this.elapsedTime = 0f;
            this.isFading = true;
            SetAlpha(type == FadeType.In ? 1f : 0f);
        }

        public bool IsFade() {
            return this.isFading;
        }

        private void Update() {
            if (!this.isFading) {
                return;
            }
            this.elapsedTime += Time.unscaledDeltaTime;
            float rate = this.fadeTime <= 0f ? 1f : Mathf.Clamp01(this.elapsedTime / this.fadeTime);
            SetAlpha(this.fadeType == FadeType.In ? 1f - rate : rate);
            if (rate >= 1f) {
                this.isFading = false;
            }
        }

        private void SetAlpha(float alpha) {
            foreach (Image image in this.fadeImages) {
                Color color = image.color;
                color.a = alpha;
                image.color = color;
            }
        }
    }
}
