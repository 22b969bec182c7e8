using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Judgement effects: a good or a miss effect from a pool, and the combo display.
/// </summary>
public class DicisionEffectPlayer : SingletonBehaviour<DicisionEffectPlayer>
{
	public GameObject effectBaseObj = null;
	public GameObject goodEffectPrefab = null;
	public GameObject missEffectPrefab = null;
	public GameObject comboObj = null;

	List<GameObject> goodEffectObjectPoolList = new List<GameObject>();
	List<GameObject> missEffectObjectPoolList = new List<GameObject>();

	// 生成するエフェクトのプール数
	private const int EffectPoolCount = 10;
	// エフェクトの表示秒数
	private const float EffectTime = 0.5f;

	void Awake()
	{
		CreatePool(goodEffectPrefab, goodEffectObjectPoolList);
		CreatePool(missEffectPrefab, missEffectObjectPoolList);
	}

	private void CreatePool(GameObject prefab, List<GameObject> poolList)
	{
		if (effectBaseObj == null || prefab == null)
		{
			return;
		}
		for (int index = 0; index < EffectPoolCount; index++)
		{
			var uiobj = InstantiateUtil.Instantiate(effectBaseObj, prefab);
			uiobj.SetActive(false);
			poolList.Add(uiobj);
		}
	}

	public void PlayGoodEffect()
	{
		PlayEffect(goodEffectObjectPoolList);
		SetActiveCombo(true);
	}

	/// <summary>
	/// isTapMiss: a tap that missed; false for a star that passed unjudged. The same effect shows
	/// for both, and the callers play the miss sound.
	/// </summary>
	public void PlayMissEffect(bool isTapMiss)
	{
		PlayEffect(missEffectObjectPoolList);
	}

	public void ComboReset()
	{
		SetActiveCombo(false);
	}

	private void SetActiveCombo(bool isActive)
	{
		if (comboObj != null)
		{
			comboObj.SetActive(isActive);
		}
	}

	private void PlayEffect(List<GameObject> poolList)
	{
		// When every pooled effect is showing, this judgement shows none.
		foreach (GameObject effectObj in poolList)
		{
			if (effectObj.activeSelf == false)
			{
				effectObj.SetActive(true);
				StartCoroutine(DisableEffectObj(effectObj));
				break;
			}
		}
	}

	private IEnumerator DisableEffectObj(GameObject obj)
	{
		yield return new WaitForSeconds(EffectTime);
		obj.SetActive(false);
	}
}
