using System;
using UnityEngine;

/// <summary>
/// A batch of CDs on a rack. Times are UTC. The field names are the stored form.
/// </summary>
[System.Serializable]
public class SerializedCdSalesData
{
	/// <summary>
	/// Whose sign the CD carries.
	/// </summary>
	public enum Sign
	{
		Teranaka,
		Ono,
		Shuto,
		Yagi,
		Koga,
		Gmaru,
	}

	//倍速モードの売上速度の倍率
	private const double SpeedySalesMagnification = 2d;

	public int musicId;
	//0:サインCD 1:S 2:A 3:B 4:C
	public int cdRank;
	public int price;
	//1枚売れるのにかかる秒数
	public int salesSpeed;
	//残りの枚数
	public int count;
	public DateTime salesStartTime;
	public DateTime lastCheckTime;
	public double totalSpeedyModeTime;
	public Sign signId;

	public SerializedCdSalesData() { }

	public SerializedCdSalesData(int musicId, int cdRank, int price, int salesSpeed, int count, DateTime salesStartTime, Sign signId)
		: this(musicId, cdRank, price, salesSpeed, count, salesStartTime, signId, salesStartTime) { }

	public SerializedCdSalesData(int musicId, int cdRank, int price, int salesSpeed, int count, DateTime salesStartTime, Sign signId, DateTime lastCheckTime)
	{
		this.musicId = musicId;
		this.cdRank = cdRank;
		this.price = price;
		this.salesSpeed = salesSpeed;
		this.count = count;
		this.salesStartTime = salesStartTime;
		this.signId = signId;
		this.lastCheckTime = lastCheckTime;
	}

	/// <summary>
	/// Seconds per CD in speedy mode.
	/// </summary>
	public double SpeedySalesSpeed
	{
		get { return salesSpeed / SpeedySalesMagnification; }
	}

	/// <summary>
	/// CDs' worth sold from salesStartTime to time, speedyModeTime seconds of it at the speedy
	/// speed.
	/// </summary>
	public float GetSoldValue(DateTime time, double speedyModeTime)
	{
		double seconds = (time - salesStartTime).TotalMilliseconds / 1000d;
		return (float)((seconds - speedyModeTime) / salesSpeed + speedyModeTime / SpeedySalesSpeed);
	}

	/// <summary>
	/// Progress toward the next CD at lastCheckTime (0 to 1): the fractional part of the CDs sold
	/// by then.
	/// </summary>
	public float GetGaugeValue()
	{
		float sold = GetSoldValue(lastCheckTime, totalSpeedyModeTime);
		return sold - Mathf.FloorToInt(sold);
	}

	public bool IsSignCdRank()
	{
		return cdRank == 0;
	}

	public string ToCdRankString()
	{
		return IsSignCdRank() ? "サイン" : ScoreUtils.ToRankString((ScoreUtils.ScoreRank)(cdRank - 1));
	}
}
