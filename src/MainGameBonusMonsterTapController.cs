/*
 * Forwards a tap on a monster's hit area to that monster, but only while DiskController is in Play
 * mode. It turns raycasts off first so later taps miss.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameBonusMonsterTapController : MonoBehaviour 
{
	public MainGameBonusMonster mainGameBonusMonster;
	public MaskableGraphic raycastTarget;

	public void OnTap()
	{
		if (SingletonBehaviour<DiskController>.Instance.mode == DiskController.Mode.Play)
		{
			raycastTarget.raycastTarget = false;
			mainGameBonusMonster.MonsterTap();
		}
	}
}
