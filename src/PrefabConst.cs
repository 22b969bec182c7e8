/// <summary>
/// Gathers the prefab names the game refers to as string constants: popup windows first, each value
/// starting with UI_Popup_, then in-game objects whose values have no prefix. CommonPath ends in a
/// slash, so a name placed right after it gives a path one level inside that folder. Because these
/// are const, each value is copied into the code that uses it when that code is compiled, so
/// changing a value only takes effect in code that is rebuilt.
/// </summary>
public class PrefabConst
{
	/** ポップアップ */
	public const string CommonPath = "Prefabs/";
	/// <summary>
	/// Each popup value is the part of the constant name after PopupPrefabName_ with UI_Popup_ in
	/// front; for example, CommonPath followed by this value reads Prefabs/UI_Popup_CommonDialog.
	/// </summary>
	public const string PopupPrefabName_CommonDialog = "UI_Popup_CommonDialog";
	public const string PopupPrefabName_StageSelectConfirm = "UI_Popup_StageSelectConfirm";
	public const string PopupPrefabName_PlanetUnlockConfirm = "UI_Popup_PlanetUnlockConfirm";
	public const string PopupPrefabName_SkinBuyConfirm = "UI_Popup_SkinBuyConfirm";
	public const string PopupPrefabName_StageSelectFullRackConfirm = "UI_Popup_StageSelectFullRackConfirm";
	public const string PopupPrefabName_ResultFullRackConfirm = "UI_Popup_ResultFullRackConfirm";
	public const string PopupPrefabName_Result = "UI_Popup_Result";
	public const string PopupPrefabName_CdCreate = "UI_Popup_CdCreate";
	public const string PopupPrefabName_SighCdCreate = "UI_Popup_SighCdCreate";
	public const string PopupPrefabName_CdCreateCanNot = "UI_Popup_CdCreateCanNot";
	public const string PopupPrefabName_ResultGetCdConfirm = "UI_Popup_ResultGetCdConfirm";
	public const string PopupPrefabName_Pause = "UI_Popup_Pause";
	public const string PopupPrefabName_Setting = "UI_Popup_Setting";
	public const string PopupPrefabName_TimingSetting = "UI_Popup_TimingSetting";
	public const string PopupPrefabName_RackUnlockConfirm = "UI_Popup_RackUnlockConfirm";
	public const string PopupPrefabName_SalesReport = "UI_Popup_SalesReport";
	public const string PopupPrefabName_Review = "UI_Popup_Review";
	public const string PopupPrefabName_EndingReview = "UI_Popup_EndingReview";
	public const string PopupPrefabName_MemorySelect = "UI_Popup_MemorySelect";
	public const string PopupPrefabName_Share = "UI_Popup_Share";
	public const string PopupPrefabName_CdDetail = "UI_Popup_CdDetail";
	public const string PopupPrefabName_Achievement = "UI_Popup_Achievement";
	public const string PopupPrefabName_RankersClosed = "UI_Popup_RankersClosed";
	public const string PopupPrefabName_LoginBonus = "UI_Popup_LoginBonus";
	public const string PopupPrefabName_InterviewStoryUnlockConfirm = "UI_Popup_InterviewStoryUnlockConfirm";
	public const string PopupPrefabName_UpdateAnnounce = "UI_Popup_UpdateAnnounce";
	public const string PopupPrefabName_Help = "UI_Popup_Help";
	/// <summary>
	/// The tutorial popups add a second Tutorial_ segment to the pattern, so their values read
	/// UI_Popup_Tutorial_ followed by the screen or feature name.
	/// </summary>
	public const string PopupPrefabName_Tutorial_StageSelect = "UI_Popup_Tutorial_StageSelect";
	public const string PopupPrefabName_Tutorial_TimingAdjust = "UI_Popup_Tutorial_TimingAdjust";
	public const string PopupPrefabName_Tutorial_Sales = "UI_Popup_Tutorial_Sales";
	public const string PopupPrefabName_Tutorial_Notification = "UI_Popup_Tutorial_Notification";
	public const string PopupPrefabName_Tutorial_NextStage = "UI_Popup_Tutorial_NextStage";
	public const string PopupPrefabName_Tutorial_ReleaseLiveSkin = "UI_Popup_Tutorial_ReleaseLiveSkin";
	public const string PopupPrefabName_Tutorial_Yell = "UI_Popup_Tutorial_Yell";
	public const string PopupPrefabName_Tutorial_Psyllium = "UI_Popup_Tutorial_Psyllium";
	public const string PopupPrefabName_RankersResult = "UI_Popup_RankersResult";
	public const string PopupPrefabName_RankersContinue = "UI_Popup_RankersContinue";
	public const string PopupPrefabName_Tutorial_RankersGuidance = "UI_Popup_Tutorial_RankersGuidance";
	public const string PopupPrefabName_Tutorial_RankersGame = "UI_Popup_Tutorial_RankersGame";

	/** ゲーム */
	public const string PrefabName_OnAir = "OnAir";
	/// <summary>
	/// From here on each value is exactly the constant name without its PrefabName_ prefix, for
	/// example PrefabName_CdIcon is CdIcon, and it holds no folder part of its own.
	/// </summary>
	public const string PrefabName_CdIcon = "CdIcon";
	public const string PrefabName_ChargeNote = "ChargeNote";
	public const string PrefabName_ChargePerfect = "ChargePerfect";
	public const string PrefabName_MusicChargeStar = "MusicChargeStar";
	public const string PrefabName_MusicNote = "MusicNote";
	public const string PrefabName_MusicStar = "MusicStar";
	public const string PrefabName_NotePerfect = "NotePerfect";
	public const string PrefabName_StarPerfect = "StarPerfect";
	public const string PrefabName_SkinAccessory = "SkinAccessory";
	public const string PrefabName_SkinAccessoryBg = "SkinAccessoryBg";
	public const string PrefabName_StaffRoll = "StaffRoll";
	public const string PrefabName_BonusMonster = "BonusMonster";
}
