/*
 * Runs one screen transition at a time as a coroutine. Flow sets the busy flag and starts
 * FlowProcess, which runs the logic's pre stage, fades out and waits, then runs the intermediate
 * stage. It then swaps screen objects in ChangeScreen, starts the fade in, runs the post stage and
 * clears the flag. nowScreen is the shown screen, and disabledScreens stacks screens hidden by
 * ScreenDisable flows. When asked, the screen left behind is recorded in BackFlowInfoManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dortefen.PageFlow {
    /// <summary>
    /// Runs screen transitions: the logic's pre stage, the fade out, the intermediate stage, the
    /// screen change, the fade in and the post stage. One transition at a time.
    /// </summary>
    public class PageFlowManager : SingletonBehaviour<PageFlowManager> {
        /// <summary>
        /// When unset, PlayFade does nothing and the flow goes on without fading or waiting.
        /// </summary>
        public AbstractPageFlowFadeManager pageFlowFadeManager;
        public AbstractPageFlowSoundManager pageFlowSoundManager;

        /// <summary>Parents of the UI, main and BG parts of a screen; this object when unset.</summary>
        public GameObject uiScreenParentObj;
        public GameObject mainScreenParentObj;
        public GameObject bgScreenParentObj;
        public GameObject commonHeaderObj;
        public GameObject commonMenuObj;

        /// <summary>
        /// logicType is the logic class that first built the screen; a back flow makes a new
        /// instance of it to rebuild the screen.
        /// </summary>
        private class ScreenInfo {
            public string screenId;
            public Type logicType;
            public bool isVisibleCommonHeader;
            public bool isVisibleCommonMenu;
            public List<GameObject> objects = new List<GameObject>();
        }

        private bool isFlowing;
        private ScreenInfo nowScreen;
        /// <summary>
        /// Newest hidden screen on top: BackScreenActive shows it again, and any other pattern but
        /// ScreenDisable destroys them all.
        /// </summary>
        private readonly Stack<ScreenInfo> disabledScreens = new Stack<ScreenInfo>();

        public string NowScreenId {
            get { return this.nowScreen == null ? null : this.nowScreen.screenId; }
        }

        public bool IsFlowing() {
            return this.isFlowing;
        }

        /// <summary>
        /// A flow asked for while another runs is refused. Without a logic, FlowBaseLogic runs.
        /// </summary>
        public void Flow(AbstractFlowLogic logic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern flowPattern, bool isStackBackFlow) {
            // Refused calls are dropped, not queued; BackFlowInfoManager.BackFlow checks IsFlowing
            // first for this reason.
            if (this.isFlowing) {
                UnityEngine.Debug.LogWarning("PageFlowManager.Flow: refused, a flow is running.");
                return;
            }
            if (logic == null) {
                logic = new FlowBaseLogic();
            }
            // Flow logics start their base stages through MonoBehaviourObject.StartCoroutine, so
            // this must be set before FlowProcess runs.
            logic.MonoBehaviourObject = this;
            this.isFlowing = true;
            StartCoroutine(FlowProcess(logic, fadePattern, flowPattern, isStackBackFlow));
        }

        private IEnumerator FlowProcess(AbstractFlowLogic logic, PageFlowConst.PageFlowFadePattern fadePattern, PageFlowConst.PageFlowPattern flowPattern, bool isStackBackFlow) {
            yield return StartCoroutine(logic.ExecutePreProcess());

            // Waits a frame at a time while the fade manager reports a fade out; with no fade
            // nothing is waited for.
            if (PlayFade(fadePattern, false)) {
                while (this.pageFlowFadeManager.IsFadeOut()) {
                    yield return null;
                }
            }

            yield return StartCoroutine(logic.ExecuteIntermediateProcess());

            // Taken before ChangeScreen replaces nowScreen, so the back entry describes the screen
            // being left.
            ScreenInfo previous = this.nowScreen;
            ChangeScreen(logic, flowPattern);
            if (isStackBackFlow && previous != null) {
                // A new instance of the left screen's logic type, with its id and header and menu
                // flags. It uses the Normal pattern, so going back destroys the current and hidden
                // screens and rebuilds the old one from prefabs.
                AbstractFlowLogic backLogic = (AbstractFlowLogic)Activator.CreateInstance(previous.logicType);
                backLogic.NextScreenId = previous.screenId;
                backLogic.IsVisibleCommonHeader = previous.isVisibleCommonHeader;
                backLogic.IsVisibleCommonMenu = previous.isVisibleCommonMenu;
                BackFlowInfoManager.Instance.PushCustomBackFlowStack(backLogic, fadePattern, PageFlowConst.PageFlowPattern.Normal);
            }

            // The fade in is started but not waited for; the post stage runs while it plays.
            PlayFade(fadePattern, true);

            yield return StartCoroutine(logic.ExecutePostProcess());
            this.isFlowing = false;
        }

        private bool PlayFade(PageFlowConst.PageFlowFadePattern fadePattern, bool isFadeIn) {
            // SlowAllFade uses the slow fades; every other pattern but None uses the normal ones.
            if (this.pageFlowFadeManager == null || fadePattern == PageFlowConst.PageFlowFadePattern.None) {
                return false;
            }
            if (fadePattern == PageFlowConst.PageFlowFadePattern.SlowAllFade) {
                if (isFadeIn) this.pageFlowFadeManager.PlaySlowFadeIn(); else this.pageFlowFadeManager.PlaySlowFadeOut();
            } else {
                if (isFadeIn) this.pageFlowFadeManager.PlayFadeIn(); else this.pageFlowFadeManager.PlayFadeOut();
            }
            return true;
        }

        private void ChangeScreen(AbstractFlowLogic logic, PageFlowConst.PageFlowPattern flowPattern) {
            ScreenInfo next = null;
            switch (flowPattern) {
            case PageFlowConst.PageFlowPattern.ScreenDisable:
                // The current screen is kept hidden, to be shown again by BackScreenActive.
                if (this.nowScreen != null) {
                    SetActiveScreen(this.nowScreen, false);
                    this.disabledScreens.Push(this.nowScreen);
                }
                break;
            // Only this pattern reuses objects: the top hidden screen is shown again with its own
            // logic type. If none is hidden, a new screen is built from the logic's id.
            case PageFlowConst.PageFlowPattern.BackScreenActive:
                DestroyScreen(this.nowScreen);
                if (this.disabledScreens.Count > 0) {
                    next = this.disabledScreens.Pop();
                    SetActiveScreen(next, true);
                }
                break;
            // Normal and any other pattern clear every screen, both shown and hidden.
            default:
                DestroyScreen(this.nowScreen);
                while (this.disabledScreens.Count > 0) {
                    DestroyScreen(this.disabledScreens.Pop());
                }
                break;
            }
            if (next == null) {
                next = CreateScreen(logic.NextScreenId);
                next.logicType = logic.GetType();
            }
            // Set for reused screens as well, so a reshown screen takes the flags of the logic
            // that brought it back.
            next.isVisibleCommonHeader = logic.IsVisibleCommonHeader;
            next.isVisibleCommonMenu = logic.IsVisibleCommonMenu;
            this.nowScreen = next;

            if (this.commonHeaderObj != null) {
                this.commonHeaderObj.SetActive(logic.IsVisibleCommonHeader);
            }
            if (this.commonMenuObj != null) {
                this.commonMenuObj.SetActive(logic.IsVisibleCommonMenu);
            }
        }

        /// <summary>
        /// Builds the UI, main and BG parts from prefab paths ending in screenId; a missing part is
        /// skipped with a warning.
        /// </summary>
        private ScreenInfo CreateScreen(string screenId) {
            ScreenInfo screen = new ScreenInfo { screenId = screenId };
            CreateScreenPart(screen, PageFlowConst.UIResourcePathScreenUI + PageFlowConst.UIPrefabNamePrefixScreenUI + screenId, this.uiScreenParentObj);
            CreateScreenPart(screen, PageFlowConst.UIResourcePathScreenMain + PageFlowConst.UIPrefabNamePrefixScreeMain + screenId, this.mainScreenParentObj);
            CreateScreenPart(screen, PageFlowConst.UIResourcePathScreenBG + PageFlowConst.UIPrefabNamePrefixScreenBG + screenId, this.bgScreenParentObj);
            return screen;
        }

        private void CreateScreenPart(ScreenInfo screen, string path, GameObject parentObj) {
            GameObject prefab = Resources.Load(path) as GameObject;
            if (prefab == null) {
                UnityEngine.Debug.LogWarning("PageFlowManager: no screen part at " + path);
                return;
            }
            // Each part goes under its parent object, or under this manager's object when the
            // parent is unset.
            screen.objects.Add(InstantiateManager.Instantiate(parentObj != null ? parentObj : this.gameObject, prefab));
        }

        private static void SetActiveScreen(ScreenInfo screen, bool isActive) {
            foreach (GameObject obj in screen.objects) {
                obj.SetActive(isActive);
            }
        }

        /// <summary>
        /// Null is allowed for the first flow, when no screen exists yet.
        /// </summary>
        private static void DestroyScreen(ScreenInfo screen) {
            if (screen == null) {
                return;
            }
            foreach (GameObject obj in screen.objects) {
                Destroy(obj);
            }
        }
    }
}
