/*
 * Checks the game's core rules, some on plain values and some after TestScene.Start or
 * TestScene.NewProcess. Covered are score and rank arithmetic, keeping the best rank, encrypted
 * preferences, time text, CSV reading and localised lookup. The CD sales gauge and upgrade and the
 * singleton lookup follow.
 */
using System;
using System.Collections.Generic;
using Cute;
using Dortefen.Localize;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class CoreRulesTests
	{
		[Fact]
		public void ScoreWeighsNotesAndStarsAndRanksByTheSharesOfTheMaximum()
		{
			// Full marks in both parts give the 100000 maximum. With the second argument at 0, the
			// next line gives 83000, the 83 share alone. Without the two shares, 5 of 10 gives
			// half, 50000.
			Assert.Equal(100000, ScoreUtils.CalcScore(10, 4, 14, 10, 4, 100000, 83, 17));
			Assert.Equal(83000, ScoreUtils.CalcScore(10, 0, 10, 10, 4, 100000, 83, 17));
			Assert.Equal(50000, ScoreUtils.CalcScore(5, 0, 5, 10, 0, 100000));
			// With thresholds 0.9, 0.75 and 0.5 of 100000, exactly 90000 reaches S and 89999 drops
			// to A. Exactly 50000 is still B and 49999 is C, so each bound is inclusive.
			Assert.Equal(ScoreUtils.ScoreRank.S, ScoreUtils.CalcRank(90000, 100000, 0.9f, 0.75f, 0.5f));
			Assert.Equal(ScoreUtils.ScoreRank.A, ScoreUtils.CalcRank(89999, 100000, 0.9f, 0.75f, 0.5f));
			Assert.Equal(ScoreUtils.ScoreRank.B, ScoreUtils.CalcRank(50000, 100000, 0.9f, 0.75f, 0.5f));
			Assert.Equal(ScoreUtils.ScoreRank.C, ScoreUtils.CalcRank(49999, 100000, 0.9f, 0.75f, 0.5f));
		}

		[Fact]
		public void TheFirstClearStoresItsRankAndOnlyABetterRankReplacesIt()
		{
			TestScene.Start();
			MusicUserDataManager.SetMusicUserData(4, 2, 60000, ScoreUtils.ScoreRank.B, 10, false);
			Assert.Equal((int)ScoreUtils.ScoreRank.B, MusicUserDataManager.GetMusicUserData(4, 2).ToRankValue());
			// A worse run (40000, rank C) keeps the stored B and 60000, yet still raises the clear
			// count to 2.
			MusicUserDataManager.SetMusicUserData(4, 2, 40000, ScoreUtils.ScoreRank.C, 5, false);
			Assert.Equal((int)ScoreUtils.ScoreRank.B, MusicUserDataManager.GetMusicUserData(4, 2).ToRankValue());
			Assert.Equal(60000, MusicUserDataManager.GetMusicUserData(4, 2).score);
			Assert.Equal(2, MusicUserDataManager.GetMusicUserData(4, 2).clearCount);
			Assert.Equal(0, MusicUserDataManager.GetSRankMusicUserDataCount());
		}

		[Fact]
		public void EncryptedPrefsKeepPlainKeysHideValuesGiveDefaultsAndReadObjectsBack()
		{
			TestScene.NewProcess();
			var map = new Dictionary<int, SerializedCdSalesData> { { 2, new SerializedCdSalesData(5, 1, 120, 20, 180, new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc), SerializedCdSalesData.Sign.Koga) } };
			PlayerPrefsX.SetEncriptObject("racks", map, "pw");
			PlayerPrefsX.SetEncriptInt("count", 42, "pw");

			Assert.True(PlayerPrefs.HasKey("racks"));
			// The stored text must not show the plain number, while the key itself stays readable
			// to HasKey.
			Assert.DoesNotContain("42", PlayerPrefs.GetString("count"));
			Assert.Equal(42, PlayerPrefsX.GetEncriptInt("count", "pw"));
			Assert.Equal(7, PlayerPrefsX.GetEncriptInt("missing", "pw", 7));
			// A missing key gives the passed default (7) for ints and null for objects.
			Assert.Null(PlayerPrefsX.GetEncriptObject<List<string>>("missing", "pw"));
			SerializedCdSalesData back = PlayerPrefsX.GetEncriptObject<Dictionary<int, SerializedCdSalesData>>("racks", "pw")[2];
			Assert.Equal(SerializedCdSalesData.Sign.Koga, back.signId);
			Assert.Equal(map[2].salesStartTime, back.salesStartTime);
			// Reading with a different password must fail with an exception rather than return
			// some number.
			Assert.ThrowsAny<Exception>(() => PlayerPrefsX.GetEncriptInt("count", "other"));
		}

		[Fact]
		public void TimesRoundTripAndACountdownThatIsOverShowsZero()
		{
			DateTime utc = new DateTime(2026, 12, 13, 1, 2, 3, DateTimeKind.Utc);
			Assert.Equal(utc, TimeUtil.ToStringToDateTime(TimeUtil.ToDateTimeToString(utc)));
			Assert.Equal(DateTimeKind.Utc, TimeUtil.ToStringToDateTime(TimeUtil.ToDateTimeToString(utc)).Kind);
			// TimeSpan(1, 2, 1, 5) is 1 day, 2 hours, 1 minute and 5 seconds, so days fold into
			// the hours as 26. A negative span shows as zero.
			Assert.Equal("26:01:05", TimeUtil.ToHHmmssFormatString(new TimeSpan(1, 2, 1, 5)));
			Assert.Equal("00:00:00", TimeUtil.ToHHmmssFormatString(TimeSpan.FromSeconds(-5)));
		}

		[Fact]
		public void TheStoryScriptParsesQuotedCellsAndSkipsBlankLines()
		{
			TestScene.NewProcess();
			// The first row's third cell is quoted, holding a comma and doubled quotes. The empty
			// line between \r\n pairs must be skipped, and the last line ends in a bare \n.
			Resources.Register("Csv/Test", new TextAsset("1,2,\"a, \"\"b\"\"\"\r\n\r\n3,4,c\n") { name = "Test" });
			List<List<string>> rows = Casual.File.CSVReader.ReadCsv("Csv/Test");
			Assert.Equal(2, rows.Count);
			Assert.Equal("a, \"b\"", rows[0][2]);
			Assert.Equal("c", rows[1][2]);
			// A path with no registered asset gives an empty list, not null or an exception.
			Assert.Empty(Casual.File.CSVReader.ReadCsv("Csv/None"));
		}

		[Fact]
		public void LocalisedTextsComeFromTheTableAndAMissingKeyShowsItself()
		{
			Localization.language = "Japanese";
			Assert.Equal("あと{0}曲", Localization.Get("rankers_continue_proceed"));
			// A key the table lacks comes back unchanged as the text.
			Assert.Equal("no_such_key", Localization.Get("no_such_key"));
		}

		[Fact]
		public void TheSalesGaugeIsTheProgressTowardTheNextCdAtTheLastCheckWithSpeedyTimeAtItsSpeed()
		{
			DateTime start = new DateTime(2026, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			SerializedCdSalesData cd = new SerializedCdSalesData(2, 1, 100, 10, 5, start, SerializedCdSalesData.Sign.Teranaka, start.AddSeconds(35));
			// Checked 35 seconds after the start, the gauge is half full. Adding 12 seconds of
			// speedy time raises it to 0.7, and SpeedySalesSpeed equals the fifth constructor
			// argument, 5.
			Assert.Equal(0.5f, cd.GetGaugeValue(), 3);
			cd.totalSpeedyModeTime = 12;
			Assert.Equal(0.7f, cd.GetGaugeValue(), 3);
			Assert.Equal(5d, cd.SpeedySalesSpeed);
			Assert.Equal("S", cd.ToCdRankString());
		}

		[Fact]
		public void UpgradingACdOfTheTopRankKeepsItAtThatRankAndPrice()
		{
			TestScene.Start();
			SerializedCdSalesData cd = CdSalesDataManager.CreateCdSalesDataList(2, false, ScoreUtils.ScoreRank.S, 1, false, 10, 2, 10, 2, 12)[0];
			// Upgrading a CD already at rank 1 must leave both its rank and its 120 price
			// unchanged.
			CdSalesDataManager.UpgradeCdSalesData(cd, 1, false);
			Assert.Equal(1, cd.cdRank);
			Assert.Equal(120, cd.price);
		}

		[Fact]
		public void ASingletonIsNullWithoutItsObjectAndFoundAgainAfterItWasReplaced()
		{
			TestScene.NewProcess();
			// With no DebugManager object in the fresh process, Instance must be null rather than
			// a new object.
			Assert.Null(DebugManager.Instance);
			DebugManager first = TestScene.Make<DebugManager>();
			Assert.Same(first, DebugManager.Instance);
			UnityEngine.Object.Destroy(first.gameObject);
			// One step runs between destroying the first manager and making the second; Instance
			// must then find the new one instead of holding on to the destroyed one.
			EngineLoop.Step();
			DebugManager second = TestScene.Make<DebugManager>();
			Assert.Same(second, DebugManager.Instance);
		}
	}
}
