using UnityEngine;

/// <summary>
/// LogPushTag管理クラス
/// </summary>
public static class LogPushTagManager
{
	/// <summary>課金</summary>
	private static string TagNameBilling = "billing";
	/// <summary>ゲーム起動時参加ステージ</summary>
	private static string TagNameStage = "stage";

	/// <summary>
	/// TagName:billingのTagをセットする
	/// </summary>
    public static void SetTagBilling()
	{

	}
	/// <summary>
	/// TagName:stageのTagをセットする
	/// </summary>
	/// <param name="stage">参加ステージ</param>
    public static void SetTagStage(int stage)
	{

	}
	/// <summary>
	/// Tagをセットする
	/// </summary>
	/// <param name="key">TagName</param>
	/// <param name="value">Tag[デフォルトはnull]</param>
    public static void SetTag(string key, string value = null)
	{

	}
	/// <summary>
	/// Tagをセットする
	/// </summary>
	/// <param name="key">TagName</param>
	/// <param name="value">Tag</param>
    public static void SetTag(string key, int value)
	{

	}    
}
