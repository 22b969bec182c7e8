/*
 * Abstract fade component a scene provides: it starts normal or slow fade-ins and fade-outs and
 * reports each fade state as a bool.
 */
using UnityEngine;

using Dortefen.Fade;

namespace Dortefen.PageFlow {
    public abstract class AbstractPageFlowFadeManager : MonoBehaviour {
        public abstract void PlayFadeIn();
        public abstract void PlayFadeOut();
        public abstract bool IsFadeIn();
        public abstract bool IsFadeOut();

        /// <summary>
        /// ゆっくりフェードイン
        /// </summary>
        public abstract void PlaySlowFadeIn();
        /// <summary>
        /// ゆっくりフェードアウト
        /// </summary>
        public abstract void PlaySlowFadeOut();
    }
}
