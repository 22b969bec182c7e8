/*
 * On each tap that passes the transition check, plays a sound, enables the tap tween and unlocks
 * the hidden-object achievement.
 */
using UnityEngine;
using Dortefen.Sound;
using Dortefen.PageFlow;

public class SalesSecretButton : SimpleBaseButton {
    public uTools.uTweener secretTapAnimation;

    public void OnSecretClick(){
		if (!CheckTransition(true))
		{
			return;
		}
        SoundManager.Instance.PlaySE("se_note1");

        secretTapAnimation.enabled = true;
        SingletonBehaviour<UnlockAchievementManager>.Instance.UnlockSecretAchievement();
    }
}
