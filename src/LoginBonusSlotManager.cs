/*
 * Runs the login bonus roulette. StartSlot picks the winning entry up front by weighted choice. A
 * coroutine then cycles random faces with a shortening interval for three seconds, lands on the
 * chosen entry, plays the win effects and passes its yell amount to the caller's callback.
 * GetSlotItemDatas switches between two reward tables by official mode and is read afresh on every
 * access. slotImages is indexed with the same indices as the tables, so it needs at least as many
 * sprites as there are entries.
 */
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Sound;

public class LoginBonusSlotManager : SingletonBehaviour<LoginBonusSlotManager>
{
	public class SlotItemData
	{
		public int rewardYell;
		public int popRate;

		public SlotItemData(int rewardYell, int popRate)
		{
			this.rewardYell = rewardYell;
			this.popRate = popRate;
		}
	}


	/// <summary>
	/// スロットを回す時間
	/// </summary>
	private const float SlotTime = 3.0f;

	/// <summary>
	/// 回しの最初
	/// </summary>
	/// 一番遅い時
	private const float SlotSpeedMin = 4f;

	/// <summary>
	/// 最大値
	/// </summary>
	private const float SlotSpeed = 20f;

	/// <summary>
	/// スロットの位置が入る
	/// </summary>
	public Transform rewardYellBase = null;

	/// <summary>
	/// スロットのイメージパーツ
	/// </summary>
	public Image slotImage = null;

	/// <summary>
	/// 報酬テキスト
	/// </summary>
	public Text slotRewardYell = null;

	/// <summary>
	/// スロットのUIのイメージ
	/// </summary>
	public Sprite[] slotImages = null;

	List<SlotItemData> slotItemDatas;
	List<SlotItemData> slotItemOfficialDatas;

	/// <summary>
	/// 当選時のエフェクト
	/// </summary>
	public _2dxFX_Shiny_Reflect slotAfterAnime = null;
	/// <summary>
	/// 選択中のエフェクト
	/// </summary>
	public _2dxFX_PlasmaRainbow slotFrameAnime = null;
	public GameObject slotAfterObject = null;

	Vector3 tempVector3 = new Vector3();


	public LoginBonusSlotManager()
	{
		// The popRate values in each table add up to 100; they are passed as weights to
		// ArrayUtils.GetRandomIndex.
		slotItemDatas = new List<SlotItemData>()
		{
			new SlotItemData(1, 5),
			new SlotItemData(10000, 30),
			new SlotItemData(15000, 30),
			new SlotItemData(25000, 30),
			new SlotItemData(50000, 5)
		};

		slotItemOfficialDatas = new List<SlotItemData>()
		{
			new SlotItemData(5000, 5),
			new SlotItemData(25000, 30),
			new SlotItemData(30000, 30),
			new SlotItemData(35000, 30),
			new SlotItemData(60000, 5)
		};
	}

	public void Init()
	{
		slotImage.sprite = slotImages[0];
		slotRewardYell.text = GetSlotItemDatas()[0].rewardYell.ToString();
	}

	public void RestartInit()
	{
		slotAfterAnime.enabled = false;
		slotAfterObject.SetActive(false);
	}

	public void StartSlot(UnityAction<int> finishCb, float slotStartDelayTime)
	{
		int slotResultDataIndex = ChoiceSlotResultDataIndex();

		// The result is fixed before the coroutine starts; the faces shown while spinning are only
		// decoration.
		StartCoroutine(StartSlot(slotResultDataIndex, finishCb, slotStartDelayTime));
	}

	/// <summary>
	/// ルーレットの結果当選データを選ぶ.
	/// </summary>
	private int ChoiceSlotResultDataIndex()
	{
		List<SlotItemData> baseDatas = GetSlotItemDatas();

		int[] percentege = baseDatas.Select(data => { return data.popRate; }).ToArray();
		int ret = ArrayUtils.GetRandomIndex(percentege);

		return ret;
	}

	private IEnumerator StartSlot(int slotResultDataIndex, UnityAction<int> finishCb, float slotStartDelayTime = 0f)
	{
		float slotTime = 0f;
		float slotAnimationTime = 0f;
		// The first face change waits 0.25 s; later waits come from the Lerp below.
		float slotAnimationNextTime = 0.25f;
		int beforeIndex = -1;

		yield return new WaitForSeconds(slotStartDelayTime);

		// 選択中のエフェクトをON.
		slotFrameAnime.enabled = true;

		while (true)
		{
			// スロットが終了したら抜ける
			if (slotTime >= SlotTime) break;

			// アニメーション
			if (slotAnimationTime >= slotAnimationNextTime)
			{
				slotAnimationTime -= slotAnimationNextTime;
				// Mathf.Lerp clamps its factor to 0..1, so the wait falls from 4/20 = 0.2 s at the
				// start to 1/20 = 0.05 s at three seconds; halfway, at 1.5 s, it is 0.125 s.
				slotAnimationNextTime = Mathf.Lerp(SlotSpeedMin / SlotSpeed, 1.0f / SlotSpeed, slotTime / SlotTime);

				int index;

				// 前回とランダムで選出結果が被らなくなるまでリトライ
				while (true)
				{
					// Redraws until the face differs from the one just shown, so the same entry
					// never appears twice in a row.
					index = UnityEngine.Random.Range(0, GetSlotItemDatas().Count);

					if (index != beforeIndex)
					{
						beforeIndex = index;
						break;
					}
				}

				slotImage.sprite = slotImages[index];
				slotRewardYell.text = GetSlotItemDatas()[index].rewardYell.ToString();

				// SE
				SoundManager.Instance.StopSE("se_shout");
				SoundManager.Instance.PlaySE("se_shout");
			}
			else
			{
				// Time accumulates only on frames without a face change, so each wait effectively
				// counts from the frame after the change.
				slotAnimationTime += Time.deltaTime;
			}

			yield return null;
			slotTime += Time.deltaTime;
		}

		// After the spin, the display snaps to the entry chosen in StartSlot, whatever random face
		// was shown last.
		slotImage.sprite = slotImages[slotResultDataIndex];
		slotRewardYell.text = GetSlotItemDatas()[slotResultDataIndex].rewardYell.ToString();

		// SE
		SoundManager.Instance.PlaySE("se_cash");

		// 選択中のエフェクトをOFF.
		slotFrameAnime.enabled = false;
		// 当選時のエフェクトをON.
		slotAfterAnime.enabled = true;
		slotAfterObject.SetActive(true);

		//----- 報酬を返す.
		finishCb(GetSlotItemDatas()[slotResultDataIndex].rewardYell);
	}

	private List<SlotItemData> GetSlotItemDatas()
	{
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode())
		{
			return slotItemOfficialDatas;
		}

		return slotItemDatas;
	}

	private Vector3 SetVector3(float x, float y, float z)
	{
		tempVector3.x = x;
		tempVector3.y = y;
		tempVector3.z = z;
		return tempVector3;
	}
}
