/*
 * Drives the game screen that GameScreen builds through simulated frames and checks the results:
 * play state and score counters after a perfect play, the combo and its display after a miss, the
 * bonus from tapping a bonus monster, and a chart recorded by hand being saved and loaded in place
 * of the shipped one. Each test begins with TestScene.Start, so state from one test does not carry
 * into the next.
 */
using System.Collections.Generic;
using Dortefen.Sound;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
	public class GameTests
	{
		[Fact]
		public void J1_PlayingAChartPerfectlyScoresEveryNoteStarAndHoldAndEndsAtItsLength()
		{
			TestScene.Start();
			DiskController disk = GameScreen.Build(2, 1);
			// Start runs on this first frame, but play has not begun yet; it switches to Play only
			// after the 4.5 seconds of lead-in run below.
			EngineLoop.Step();
			Assert.Equal(DiskController.Mode.Stop, disk.mode);
			TestScene.Run(4.5f);
			Assert.Equal(DiskController.Mode.Play, disk.mode);
			Assert.True(SoundManager.Instance.IsPlayingBGM());

			GameScreen.Chart(out List<float> taps, out List<SerializedMusicData.ChargedNoteData> holds);
			// The 100-second limit is only a cap, because Play breaks once the mode leaves Play
			// after taps have been sent. Reaching Stop here therefore means the chart played
			// through to its end.
			GameScreen.Play(disk, taps, holds, 100f);

			PlayScoreDataManager score = PlayScoreDataManager.Instance;
			Assert.Equal(DiskController.Mode.Stop, disk.mode);
			// Chart puts stars in the tap list and holds in their own list, so a perfect play
			// gives scoreCount equal to the note count and starCount equal to stars plus holds.
			Assert.Equal(PlayMusicDataManager.GetMusicNoteDataCount(), score.scoreCount);
			Assert.Equal(PlayMusicDataManager.GetMusicStarAndChargeDataCount(), score.starCount);
			Assert.Equal(0, score.missCount);
			Assert.True(score.IsFullCombo());
			// With every counter at its maximum and a base of 100000, CalcScore returns exactly
			// the base.
			Assert.Equal(100000, ScoreUtils.CalcScore(score.scoreCount, score.starCount, score.maxComboCount, PlayMusicDataManager.GetMusicNoteDataCount(), PlayMusicDataManager.GetMusicStarAndChargeDataCount(), 100000));
		}

		[Fact]
		public void AMissedNoteResetsTheComboAndItsDisplay()
		{
			TestScene.Start();
			DiskController disk = GameScreen.Build(2, 3);
			TestScene.Run(4.6f);
			GameScreen.Chart(out List<float> taps, out List<SerializedMusicData.ChargedNoteData> holds);
			// Taps the first three notes and stops 0.05 s before the fourth is due, so the combo
			// is 3 before any miss.
			GameScreen.Play(disk, taps.GetRange(0, 3), holds.GetRange(0, 0), taps[3] - 0.05f);
			Assert.Equal(3, PlayScoreDataManager.Instance.comboCount);
			Assert.True(DicisionEffectPlayer.Instance.comboObj.activeSelf);

			// No taps are sent up to 0.05 s before the fifth tap time, so the fourth passes
			// untouched and counts as the only miss.
			GameScreen.Play(disk, new List<float>(), holds.GetRange(0, 0), taps[4] - 0.05f);

			Assert.Equal(0, PlayScoreDataManager.Instance.comboCount);
			Assert.Equal(1, PlayScoreDataManager.Instance.missCount);
			Assert.Equal(3, PlayScoreDataManager.Instance.maxComboCount);
			Assert.False(DicisionEffectPlayer.Instance.comboObj.activeSelf);
		}
	

		[Fact]
		public void J22_BonusMonstersAppearDuringThePlayAndATapOnOneAddsABonusByHowQuickItWas()
		{
			TestScene.Start();
			DiskController disk = GameScreen.Build(2, 1);
			TestScene.Run(4.6f);
			// Empty tap and hold lists make Play just advance frames until song time passes 16/11
			// + 0.1 s, after which a bonus monster is expected to be on screen.
			GameScreen.Play(disk, new List<float>(), new List<SerializedMusicData.ChargedNoteData>(), 16f / 11f + 0.1f);
			MainGameBonusMonsterTapController monster = Object.FindObjectOfType<MainGameBonusMonsterTapController>();

			monster.OnTap();
			monster.OnTap();

			Assert.InRange(PlayScoreDataManager.Instance.bonusMonsterScore, 1700, 2000);
			// After the taps the monster's raycast target is off, so it takes no further taps; the
			// bonus-effect text shows the same score with a plus sign.
			Assert.False(monster.raycastTarget.raycastTarget);
			Assert.Equal("+" + PlayScoreDataManager.Instance.bonusMonsterScore, Object.FindObjectOfType<BonusMonsterGoodEffect>().scoreText.text);
		}
	

		[Fact]
		public void J26_ARecordedChartIsSavedAndReplacesTheShippedOne()
		{
			TestScene.Start();
			DiskController disk = GameScreen.Build(2, 1);
			EngineLoop.Step();
			GameTapController lanes = Object.FindObjectOfType<GameTapController>();
			RecordButton record = TestScene.Make<RecordButton>();
			record.gameObject.AddComponent<Image>();
			StopButton stop = TestScene.Make<StopButton>();

			record.OnClickNewRecord();
			// Recorded input: left taps at 1 s and 2 s, a right tap at 1.5 s, and a bottom hold
			// from 2.5 s to 3 s, all timed from the record click.
			TestScene.Run(1f);
			lanes.OnLeftTap();
			TestScene.Run(0.5f);
			lanes.OnRightTap();
			TestScene.Run(0.5f);
			lanes.OnLeftTap();
			TestScene.Run(0.5f);
			lanes.OnBottomTap();
			TestScene.Run(0.5f);
			lanes.OnBottomTapUp();
			stop.OnClick();
			Assert.Equal(DiskController.Mode.Stop, disk.mode);

			// Restarting on the persisted data path and calling Init reloads the chart from
			// storage, not from the shipped data.
			TestScene.Start(Application.persistentDataPath);
			PlayMusicDataManager.Init();
			GameScreen.Build(2, 1);
			EngineLoop.Step();
			SerializedMusicData chart = PlayMusicDataManager.musicData;
			Assert.Equal(2, chart.musicNoteDataList.Count);
			// Left taps come back as notes, the right tap as a star and the bottom hold as a
			// charge with its start and end. Each time is compared to one decimal place.
			Assert.Equal(1f, chart.musicNoteDataList[0], 1);
			Assert.Equal(2f, chart.musicNoteDataList[1], 1);
			Assert.Equal(1.5f, chart.musicStarDataList[0], 1);
			Assert.Equal(2.5f, chart.musicChargeDataList[0].startTime, 1);
			Assert.Equal(3f, chart.musicChargeDataList[0].endTime, 1);
		}
	}
}
