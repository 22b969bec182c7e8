/*
 * Shows the second earned CD sales entry with its price, count and an instantiated CD icon. On OK
 * it either opens a confirmation popup or saves through MainGameResultContensView.
 */
using UnityEngine;
using UnityEngine.UI;
using Dortefen.Sound;
using Dortefen.PageFlow;

/// <summary>
/// リザルトゲーム部分
/// </summary>
public class MainGameResultSighCdCreateContentsView : SingletonBehaviour<MainGameResultSighCdCreateContentsView>
{
	/// <summary>
	/// CdIconの親オブジェクト
	/// </summary>
	public GameObject cdIconParent;

	/// <summary>
	/// 値段テキスト
	/// </summary>
	public Text priceText;

	/// <summary>
	/// 枚数テキスト
	/// </summary>
	public Text cdCountText;

	/// <summary>
	/// フェス中に表示する風船オブジェクト
	/// </summary>
	public GameObject fesBaloonObj;

	void Start()
	{
		Init();
	}

	public void Init()
	{
		SerializedCdSalesData sccCdSalesData;

		// Init assumes the result list has a second entry; otherwise GetSingGetCdSalesData returns
		// null.
		sccCdSalesData = MainGameResultContensView.Instance.GetSingGetCdSalesData();

		priceText.text = sccCdSalesData.price.ToString();
		cdCountText.text = sccCdSalesData.count.ToString();

		{
			// The CdIcon prefab is created under cdIconParent and set up with the song id and the
			// entry's rank and sign.
			var uiobj = InstantiateUtil.Instantiate(cdIconParent, "Prefabs/Common/CdIcon");

			// CDアイコンの生成と作成
			CdIconView cdIconView = uiobj.GetComponent<CdIconView>();
			cdIconView.Init(
				SingletonData<CommonData>.Instance.selectMusicId,
				sccCdSalesData.cdRank,
				sccCdSalesData.IsSignCdRank(),
				(int)sccCdSalesData.signId,
				true);
		}

		//フェス中であれば風船を表示する
		fesBaloonObj.SetActive(SingletonData<CommonData>.Instance.isFesEvent);

		// 歌 SE再生
		SoundManager.Instance.PlaySeDelay(1f, "se_don", false);
	}

	public void OkButtonProccess()
	{
		if (MainGameResultContensView.Instance.GetSingGetCdSalesData() != null)
		{
			// 残りラック数が1以下の時
			if (CdSalesDataManager.GetVacancyRackCount() <= 1)
			{
				// 破棄するか確認する
				PopupManager.CreatePopup("UI_Popup_ResultGetCdConfirm", false);
			}
			else
			{
				// With two or more vacant racks the result is saved directly; with one or none,
				// the UI_Popup_ResultGetCdConfirm popup opens instead and nothing is saved here.
				MainGameResultContensView.Instance.SaveGetCdSalesDataListAndMusicUserData();
			}
		}

		// チュートリアル中に販売リザルトを見ていない場合
		if (!UserData.TutorialResultToSales && !SingletonBehaviour<DebugManager>.Instance.isSkipTutorial)
		{
			MainGameResultContensView.Instance.SetActiveTutorialSales(true);
		}
	}
}
