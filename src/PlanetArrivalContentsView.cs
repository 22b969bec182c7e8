/*
 * Fills the arrival screen for the current stage with the planet sprite, the stage title and a
 * yell total, then animates that total. Init reads the stage's master data, queues three delayed
 * sound effects and starts a coroutine. After yellCountEffectDelayTime seconds the coroutine
 * animates the displayed number toward UserData.YellCount.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Dortefen.Sound;

public class PlanetArrivalContentsView : SingletonBehaviour<PlanetArrivalContentsView> {
	public Image planetImage;
	public Text planetText;
	public Text yellCountText;
	public TextCounterVisualEffect yellCountEffect;
	public float yellCountEffectDelayTime = 6f;

	void Start(){
		Init ();
	}

	public void Init(){
		var stageMasterData = StageMasterDataManager.Instance.GetStageMasterData(UserData.NowStageID);
		// Shows the current count plus the stage's release yell. With a count of 500 and a release
		// value of 200, the text reads 700 and is later animated toward 500.
		yellCountText.text = (UserData.YellCount + stageMasterData.GetReleaseYell()).ToString();
		planetImage.sprite = stageMasterData.GetStagePlanetSprite();
		planetText.text = stageMasterData.stageTitle;
		SoundManager.Instance.PlaySeDelay(2f, "se_don");
		SoundManager.Instance.PlaySeDelay(2.8f, "se_don");
		SoundManager.Instance.PlaySeDelay(3.5f, "jgl_clear");
		StartCoroutine(PlayYellCountEffect());
	}

	private IEnumerator PlayYellCountEffect(){
		yield return new WaitForSeconds(yellCountEffectDelayTime);
		YellCountEffect();
	}

	private void YellCountEffect(){
		// The start value is parsed back from the text that Init wrote, so the text must still
		// hold a plain integer when the delay ends.
		var beforeCount = int.Parse(yellCountText.text);
		yellCountEffect.Play(0.9f, beforeCount, UserData.YellCount, true, "se_numup");
	}
}
