/*
 * Abstract button sound component; ButtonBase.PlayButtonSE chooses one of its methods from a
 * ButtonPressSE value.
 */
using UnityEngine;

namespace Dortefen.PageFlow {
    public abstract class AbstractPageFlowSoundManager : MonoBehaviour {
        public abstract void PlayButtonSEDecide();
        public abstract void PlayButtonSECancel();
        public abstract void PlayButtonSEDecide2();
    }
}
