/*
 * Keeps a pool of ten tap effect objects created in Awake and shows a free one for each tap,
 * hiding it again after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TapEffectPlayer : SingletonBehaviour<TapEffectPlayer>
{
	public GameObject effectBaseObj = null;
	public GameObject tapEffectPrefab = null;

	// タップエフェクトをまとめるリスト
	List<GameObject> tapEffectObjectPoolList = new List<GameObject>();

	// 生成するエフェクトのプール数
	private const int TapEffectPoolCount = 10;

	void Awake()
	{
		for (int index = 0; index < TapEffectPoolCount; index++)
		{
			var uiobj = InstantiateUtil.Instantiate(effectBaseObj, tapEffectPrefab);

			uiobj.SetActive(false);
			tapEffectObjectPoolList.Add(uiobj);
		}
	}

	public void PlayTapEffect()
	{
		// Takes the first inactive object; if all ten are active, as with an eleventh tap within a
		// second, nothing is shown.
		foreach (GameObject tapEffectObj in tapEffectObjectPoolList)
		{
			if (tapEffectObj.activeSelf == false)
			{
				tapEffectObj.SetActive(true);

				StartCoroutine(DisableTapEffectObj(tapEffectObj));

				break;
			}
		}
	}


	/// <summary>
	/// タッチポイント座標にタップエフェクトを表示する
	/// </summary>
	/// <param name="pos">Position.</param>
	public void PlayTapEffect(Vector3 pos)
	{
		foreach (GameObject tapEffectObj in tapEffectObjectPoolList)
		{
			if (tapEffectObj.activeSelf == false)
			{
				// The position is set before activation, so the effect appears at the touch point.
				tapEffectObj.transform.position = pos;

				tapEffectObj.SetActive(true);

				StartCoroutine(DisableTapEffectObj(tapEffectObj));

				break;
			}
		}
	}

	/// <summary>
	/// タップエフェクトを非表示にする
	/// </summary>
	/// <returns>The tap effect timer.</returns>
	private IEnumerator DisableTapEffectObj(GameObject obj)
	{
		// This fixed one-second lifetime is what frees a pooled object for reuse.
		yield return new WaitForSeconds(1f);

		obj.SetActive(false);
	}
}
