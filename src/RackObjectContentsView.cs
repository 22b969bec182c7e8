/*
 * Renders one sales rack in one of three states. An unlocked rack with data shows a CD icon and a
 * sales gauge. An unlocked rack without data shows neither. A locked rack shows unlock controls.
 * Init picks the state. InitUnlockObjs decides between a key icon and a price for either a yell
 * unlock or a money unlock. RackContentsView later calls UpdateUnlockButton, UpdateCdSalesInfo,
 * SetGaugeSprite and EnableSalesEffect on each settlement tick. Tapping unlock opens a confirm
 * popup bound to this rack's index.
 */
using UnityEngine;

using UnityEngine.UI;
using Dortefen.Sound;
using Dortefen.PageFlow;

public class RackObjectContentsView : MonoBehaviour {
    [Header("CDIcon Objs")]
    public GameObject cdIconBaseObj;
    public CdIconView cdIconView;

    [Header("Gauge Objs")]
    public GameObject gaugeBaseObj;
    public Slider gaugeSlider;
    public RawImage gaugeImage;
    public GameObject cdPriceBaseObj;
    public Text cdPriceText;
    public GameObject cdCountBaseObj;
    public Text cdCountText;
    public Sprite blueGaugeSprite;
    public Sprite redGaugeSprite;

    [Header("Unlock Objs")]
    public GameObject unlockBaseObj;
    public GameObject lockKeyObj;
    public GameObject moneyPriceBaseObj;
    public Text moneyPriceText;
    public GameObject yellPriceBaseObj;
    public Text yellPriceText;
    public Button unlockButton;

    [Header("Sale Effect Objs")]
    public GameObject salesEffect;
    public Text salesPriceText;	
	public uTools.uTweener[] salesEffectTweens;

    private int rackIndex;
    /// <summary>
    /// Keeps the last yell unlock price written by InitUnlockObjs. UpdateUnlockButton compares the
    /// yell count against it.
    /// </summary>
    private int yellPrice;

    public void Init(int rackIndex, bool isUnlock, SerializedCdSalesData cdSalesData = null)
    {
        // The index is stored first, because InitUnlockObjs and the confirm popup both use it.
        this.rackIndex = rackIndex;

        if (isUnlock)
        {
            if(cdSalesData != null)
            {
                cdIconBaseObj.SetActive(true);
                gaugeBaseObj.SetActive(true);

                InitCdIconObjs(cdSalesData);
                InitGaugeObjs(cdSalesData);
            }
            else
            {
                cdIconBaseObj.SetActive(false);
                gaugeBaseObj.SetActive(false);
            }

            unlockBaseObj.SetActive(false);
            lockKeyObj.SetActive(false);
        }
        else
        {
            cdIconBaseObj.SetActive(false);
            gaugeBaseObj.SetActive(false);

            InitUnlockObjs();
        }

        // The sales effect always starts hidden. EnableSalesEffect turns it on when a sale
        // happens.
        salesEffect.SetActive(false);
    }

    /// <summary>
    /// Price and count are written as plain integers. The slider value comes from the data's own
    /// gauge calculation.
    /// </summary>
    public void InitGaugeObjs(SerializedCdSalesData cdSalesData, bool isSetGaugeSprite = true)
    {
        cdPriceText.text = cdSalesData.price.ToString();
        cdCountText.text = cdSalesData.count.ToString();
        if (isSetGaugeSprite)
        {
            SetGaugeSprite(UserData.IsSpeedySalesMode);
        }
        gaugeSlider.value = cdSalesData.GetGaugeValue();
    }

    public void InitCdIconObjs(SerializedCdSalesData cdSalesData)
    {
        cdIconView.Init(cdSalesData.musicId, cdSalesData.cdRank, cdSalesData.IsSignCdRank(), (int)cdSalesData.signId);
    }

    public void InitUnlockObjs()
    {
        var beforeRackIndex = rackIndex - 1;

        // A rack listed in the yell table shows a key while the previous rack is also a yell rack
        // and is still locked. For example, if racks 3 and 4 are both yell racks and rack 3 is
        // locked, rack 4 shows the key. A rack in neither table is left unchanged.
        if (CdSalesDataManager.GetYellUnlockRackInfos().ContainsKey(rackIndex))
        {
            if (CdSalesDataManager.GetYellUnlockRackInfos().ContainsKey(beforeRackIndex) 
                && CdSalesDataManager.rackUnlockDataMap.ContainsKey(beforeRackIndex) && !CdSalesDataManager.rackUnlockDataMap[beforeRackIndex])
            {
                unlockBaseObj.SetActive(false);
                lockKeyObj.SetActive(true);
            }
            else
            {
                unlockBaseObj.SetActive(true);
                lockKeyObj.SetActive(false);

                yellPriceBaseObj.SetActive(true);
                moneyPriceBaseObj.SetActive(false);

                // The price is stored in the field so that later UpdateUnlockButton calls can
                // compare against it.
                yellPrice = CdSalesDataManager.GetYellUnlockRackInfos()[rackIndex];
                yellPriceText.text = yellPrice.ToString();

                UpdateUnlockButton();
            }
        }
        else if (CdSalesDataManager.GetMoneyUnlockRackInfos().ContainsKey(rackIndex))
        {
            // Money racks follow the same rule, but they show a localized store price and no yell
            // price.
            if (CdSalesDataManager.GetMoneyUnlockRackInfos().ContainsKey(beforeRackIndex)
                && CdSalesDataManager.rackUnlockDataMap.ContainsKey(beforeRackIndex) && !CdSalesDataManager.rackUnlockDataMap[beforeRackIndex])
            {
                unlockBaseObj.SetActive(false);
                lockKeyObj.SetActive(true);
            }
            else
            {
                unlockBaseObj.SetActive(true);
                lockKeyObj.SetActive(false);

                yellPriceBaseObj.SetActive(false);
                moneyPriceBaseObj.SetActive(true);

                moneyPriceText.text = SingletonBehaviour<InAppPurchaseManager>.Instance.GetLocalizePriceRack(CdSalesDataManager.GetMoneyUnlockRackInfos()[rackIndex]);
            }
        }
    }

    public void UpdateUnlockButton()
    {
        // The button is enabled when the yell count is greater than or equal to the stored price.
        // For example, with a count of 1000 and a price of 1200, it stays disabled.
        unlockButton.interactable = UserData.YellCount >= yellPrice ? true : false;
    }

    public void SetGaugeSprite(bool isRed = false)
    {
        if (isRed)
        {
            gaugeImage.texture = redGaugeSprite.texture;
        }
        else
        {
            gaugeImage.texture = blueGaugeSprite.texture;
        }
    }

    /// <summary>
    /// A null argument hides the icon and the gauge. In either case the unlock controls are hidden,
    /// because only unlocked racks reach this method.
    /// </summary>
    public void UpdateCdSalesInfo(SerializedCdSalesData cdSalesData = null)
    {
        if(cdSalesData != null)
        {
            InitGaugeObjs(cdSalesData, false);
        }
        else
        {
            cdIconBaseObj.SetActive(false);
            gaugeBaseObj.SetActive(false);
        }

        unlockBaseObj.SetActive(false);
    }

    public void EnableSalesEffect(int price)
    {
        SoundManager.Instance.PlaySE("se_sales");
        // The effect is deactivated before it is reactivated, so a sale arriving while it is still
        // showing restarts it.
        salesEffect.SetActive(false);
        salesPriceText.text = price.ToString();
        salesEffect.SetActive(true);
        
        foreach (var salesEffectTween in salesEffectTweens)
		{
			salesEffectTween.enabled = true;
		}	
    }

    public void CreateRackUnlockConfirmPopup()
    {
        var popup = PopupManager.CreatePopup("UI_Popup_RackUnlockConfirm", true);
        // Passing false marks the popup as opened from the rack screen. A successful purchase then
        // refreshes the racks instead of closing the result popup.
        popup.GetComponent<RackUnlockConfirmContentsView>().Init(rackIndex, false);
    }
}
