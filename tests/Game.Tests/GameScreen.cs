using System.Collections.Generic;
using Dortefen.Sound;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Tests
{
	/// <summary>
	/// The game screen as its prefab holds it, with the skin and bonus-monster prefabs, and a player
	/// who taps at given song times.
	/// </summary>
	public static class GameScreen
	{
		public static void Prefabs(string skin = "01")
		{
			foreach (string name in new[] { "MusicNote", "MusicStar", "MusicChargeStar", "NotePerfect", "StarPerfect", "ChargePerfect" })
			{
				GameObject prefab = Resources.NewPrefab("Prefabs/Game/Skin/" + skin + "/" + name);
				MusicObjectAnimation animation = prefab.AddComponent<MusicObjectAnimation>();
				animation.animator = prefab.AddComponent<Animator>();
			}
			GameObject chargeNote = Resources.NewPrefab("Prefabs/Game/Skin/" + skin + "/ChargeNote");
			TestScene.Fill(chargeNote.AddComponent<ChargeNote>());
			GameObject monster = Resources.NewPrefab("Prefabs/Game/BonusMonster");
			MainGameBonusMonster bonusMonster = TestScene.Fill(monster.AddComponent<MainGameBonusMonster>());
			TestScene.Fill(bonusMonster.bonusMonsterTapController).mainGameBonusMonster = bonusMonster;
		}

		/// <summary>Builds the game screen for the song; its Start runs on the next frame.</summary>
		public static DiskController Build(int musicId, int subNo)
		{
			SingletonData<CommonData>.Instance.selectMusicId = musicId;
			SingletonData<CommonData>.Instance.selectMusicSubNo = subNo;
			return Build(null);
		}

		/// <summary>The screen's objects under the root (a prefab), or in the scene.</summary>
		public static DiskController Build(Transform root)
		{
			UserData.TutorialGameStartEasyNormal = true;
			UserData.TutorialGameStartHard = true;
			Prefabs();
			TestScene.Make<PlayMusicDataManager>(null, false, root);
			TestScene.Fill(TestScene.Make<MainGameContentsView>(null, false, root));
			GameDebugView debug = TestScene.Fill(TestScene.Make<GameDebugView>(null, false, root));
			debug.barCycleTimeSlider.maxValue = 10f;
			debug.musicStartTimeSlider.maxValue = 100f;
			debug.timingAdjustSlider.minValue = -20f;
			debug.timingAdjustSlider.maxValue = 20f;
			TestScene.Fill(TestScene.Make<PlayScoreDataManager>(null, false, root));
			TestScene.Fill(TestScene.Make<InputChargeManager>(null, false, root));
			TestScene.Fill(TestScene.Make<MainGameEffectsManager>(null, false, root));
			TestScene.Fill(TestScene.Make<MusicTimer>(null, false, root));
			DicisionEffectPlayer effects = TestScene.Make<DicisionEffectPlayer>(null, false, root);
			effects.comboObj = new GameObject("Combo");
			effects.comboObj.transform.SetParent(effects.transform, false);
			MainGameBonusMonsterManager monsters = TestScene.Fill(TestScene.Make<MainGameBonusMonsterManager>(null, false, root));
			monsters.bonusMonsterSprites = new[] { new MainGameBonusMonsterManager.BonusMonsterSpriteDate() };
			monsters.tapGoodEffect = Resources.NewPrefab("Prefabs/Game/BonusMonsterGoodEffect");
			TestScene.Fill(monsters.tapGoodEffect.AddComponent<BonusMonsterGoodEffect>());
			DiskController disk = TestScene.Fill(TestScene.Make<DiskController>(null, false, root), 1, "noteBaseObj", "starBaseObj", "chargeNoteBaseObj", "chargeStarBaseObj", "notePerfectBaseObj", "starHitBaseObj", "chargePerfectBaseObj");
			TestScene.Fill(TestScene.Make<GameTapController>(null, false, root));
			TestScene.Make<MainGameManager>(null, false, root);
			return disk;
		}

		/// <summary>Builds the screen and plays the whole song, tapping every note, star and hold but the taps left out.</summary>
		public static DiskController PlaySong(int musicId, int subNo, params int[] skippedTaps)
		{
			DiskController disk = Build(musicId, subNo);
			TestScene.Run(4.6f);
			Chart(out List<float> taps, out List<SerializedMusicData.ChargedNoteData> holds);
			for (int i = skippedTaps.Length - 1; i >= 0; i--) taps.RemoveAt(skippedTaps[i]);
			Play(disk, taps, holds, 100f);
			return disk;
		}

		/// <summary>Song times of the chart's notes and stars (taps) and holds (start, end).</summary>
		public static void Chart(out List<float> taps, out List<SerializedMusicData.ChargedNoteData> holds)
		{
			taps = new List<float>(PlayMusicDataManager.musicData.musicNoteDataList);
			taps.AddRange(PlayMusicDataManager.musicData.musicStarDataList);
			taps.Sort();
			holds = new List<SerializedMusicData.ChargedNoteData>(PlayMusicDataManager.musicData.musicChargeDataList);
		}

		/// <summary>
		/// Runs frames until the song time passes `until` (or the play stops), tapping the left lane
		/// as each tap time comes and holding the bottom lane through each hold.
		/// </summary>
		public static void Play(DiskController disk, List<float> taps, List<SerializedMusicData.ChargedNoteData> holds, float until)
		{
			GameTapController lanes = Object.FindObjectOfType<GameTapController>();
			int tap = 0, holdStart = 0, holdEnd = 0;
			bool leftDown = false;
			for (int frame = 0; frame < 60 * 60; frame++)
			{
				EngineLoop.Step();
				if (leftDown) { lanes.OnLeftTapUp(); leftDown = false; }
				if (disk.mode != DiskController.Mode.Play) { if (frame > 0 && (tap > 0 || holdStart > 0)) break; continue; }
				float now = SoundManager.Instance.GetBGMPlayTime();
				if (now > until) break;
				while (holdStart < holds.Count && now >= holds[holdStart].startTime) { lanes.OnBottomTap(); holdStart++; }
				while (holdEnd < holdStart && now >= holds[holdEnd].endTime) { lanes.OnBottomTapUp(); holdEnd++; }
				while (tap < taps.Count && now >= taps[tap]) { lanes.OnLeftTap(); leftDown = true; tap++; }
			}
		}
	}
}
