/*
 * Schedules and runs the bonus monsters during play. Init reads the spawn times for the selected
 * song, or spreads ten evenly when no data file exists. It also clears leftover monsters and loads
 * the prefab, so it must run before UpdateProcess. Each frame, UpdateProcess spawns every entry
 * due within 0.2 s on a free edge with a random sprite, advances all live monsters, and destroys
 * those whose window has ended. CreateTapGoodEffect spawns the floating score label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Dortefen.PageFlow;

public class MainGameBonusMonsterManager : SingletonBehaviour<MainGameBonusMonsterManager>
{
	public SerializedMusicMoleData musicMoleData = new SerializedMusicMoleData();
	public GameObject bonusMonsterParentTop;
	public GameObject bonusMonsterParentBottom;
	public GameObject bonusMonsterParentRight;
	public GameObject bonusMonsterParentLeft;
	public BonusMonsterSpriteDate[] bonusMonsterSprites;

	public GameObject tapGoodEffect;
	public GameObject effectBaseObj;

	/// <summary>
	/// Index of the next spawn time not yet used; every entry before it has spawned. The scan reads
	/// the list in order and stops at the first entry that is not due, so the times must be
	/// ascending.
	/// </summary>
	int createCompleteTimeIndex;
	GameObject bonusMonsterBase;
	List<MainGameBonusMonster> bonusMonsterObjList = new List<MainGameBonusMonster>();
	/// <summary>
	/// Holds every edge value, rebuilt from the enum in Init. It is the pool that free-edge
	/// searches start from.
	/// </summary>
	List<MonsterPosition> monsterPositions = new List<MonsterPosition>();

	public enum MonsterPosition
	{
		Top,
		Right,
		Left,
	}

	[Serializable]
	public class BonusMonsterSpriteDate
	{
		public Sprite defaultSprite;
		public Sprite touchSprite;
		public float offsetPositionY;
	}

	public void Init(float lastMusicNotesTime)
	{
		Debug.Log("Init Bonus Monster");
		monsterPositions = new List<MonsterPosition>();
		foreach (var monsterPosition in Enum.GetValues(typeof(MonsterPosition)))
		{
			monsterPositions.Add((MonsterPosition)monsterPosition);
		}

		LoadMusicMoleData(SingletonData<CommonData>.Instance.selectMusicId, SingletonData<CommonData>.Instance.selectMusicSubNo, lastMusicNotesTime);

		for (int i = 0; i < bonusMonsterObjList.Count; ++i)
		{
			Destroy(bonusMonsterObjList[i].gameObject);
		}
		bonusMonsterObjList = new List<MainGameBonusMonster>();

		createCompleteTimeIndex = 0;

		// Prefab Load
		bonusMonsterBase = ResourcesLoadUtil.GetGameObjDontCache("Prefabs/Game/BonusMonster");
	}

	/// <summary>
	/// 楽曲の譜面データを読み込む
	/// </summary>
	/// <param name="musicId"></param>
	public void LoadMusicMoleData(int musicId, int subNo, float lastMusicNotesTime)
	{
		MusicMasterDataManager.MusicSettingData setting = SingletonBehaviour<MusicMasterDataManager>.Instance.GetMusicSettingData(musicId, subNo);
		// For an unknown song, musicMoleData keeps its previous content.
		if (setting == null)
		{
			Debug.LogWarning("LoadMusicMoleData(): 存在しない楽曲ID:" + musicId + ", SubNo:" + subNo);
			return;
		}
		Debug.Log("LoadMusicMoleData() load music mole data:" + setting.GetMusicMoleDataFileName());
		UnityEngine.Object obj = Resources.Load("MusicMoleData/" + setting.GetMusicMoleDataFileName(), typeof(TextAsset));
		// データファイルがなかった時の処理（おおよそ均等に出現するように調整）
		if (obj == null)
		{
			// For example, a lastMusicNotesTime of 110 gives a perTime of 10 and spawn times of
			// 10, 20, ..., 100, leaving one gap after the last spawn.
			musicMoleData = new SerializedMusicMoleData();
			float perTime = lastMusicNotesTime / 11.0f;
			for (int i = 0; i < 10; ++i)
			{
				musicMoleData.musicMoleDataList.Add(perTime * (i + 1));
			}

			return;
		}

		TextAsset textData;
		try
		{
			textData = (TextAsset)Instantiate(obj);
		}
		catch (Exception e)
		{
			// A failed copy is logged and the previous data is kept.
			Debug.LogException(e);
			return;
		}
		musicMoleData = CasualUtils.Deserialize<SerializedMusicMoleData>(textData.text);
	}

	public void UpdateProcess(float nowTime)
	{
		// 生成するかどうか
		for (int i = createCompleteTimeIndex; i < musicMoleData.musicMoleDataList.Count; ++i)
		{
			// Several entries can come due in one frame, and each one spawns a monster in the same
			// pass.
			if (nowTime >= (musicMoleData.musicMoleDataList[i] - 0.2f))
			{
				createCompleteTimeIndex = i + 1;

				// スプライト決定
				int randomSpriteRatio = UnityEngine.Random.Range(0, bonusMonsterSprites.Length);
				BonusMonsterSpriteDate bonusMonsterSpriteDate = bonusMonsterSprites[randomSpriteRatio];
				// 位置の決定
				List<MonsterPosition> bonusMonsterSpacePositionList = SearchBonusMonsterSpacePositionList();
				// Random.Range with ints excludes the upper bound. The list is never empty because
				// the search refills it when every edge is taken.
				int randomIndex = UnityEngine.Random.Range(0, bonusMonsterSpacePositionList.Count);
				MonsterPosition bonusMonsterPosition = bonusMonsterSpacePositionList[randomIndex];
				// モンスター生成
				GameObject bonusMonsterParent = null;
				switch (bonusMonsterPosition)
				{
				case MonsterPosition.Top:
					bonusMonsterParent = bonusMonsterParentTop;
					break;
				case MonsterPosition.Right:
					bonusMonsterParent = bonusMonsterParentRight;
					break;
				case MonsterPosition.Left:
					bonusMonsterParent = bonusMonsterParentLeft;
					break;
				}

				GameObject bonusMonsterObj = InstantiateManager.Instantiate(bonusMonsterParent, bonusMonsterBase);
				MainGameBonusMonster bonusMonster = bonusMonsterObj.GetComponent<MainGameBonusMonster>();
				// The scheduled time becomes the monster's createTime and 2.0 its popTime, so it
				// exists from 0.2 s before that time until 2 s after it.
				bonusMonster.Init(musicMoleData.musicMoleDataList[i], 2.0f, bonusMonsterSpriteDate, bonusMonsterPosition);

				bonusMonsterObjList.Add(bonusMonster);
			}
			else
			{
				break;
			}
		}

		// 動かす処理
		List<int> deleteIndexs = new List<int>();
		// Indices are collected first so the list is not changed while it is being iterated.
		for (int i = 0; i < bonusMonsterObjList.Count; ++i)
		{
			MainGameBonusMonster bonusMonster = bonusMonsterObjList[i];
			bool isDeleteProcess = bonusMonster.UpdateProcess(nowTime);
			if (isDeleteProcess)
			{
				deleteIndexs.Add(i);
			}
		}

		// 終了した処理を削除
		for (int i = deleteIndexs.Count - 1; i >= 0; --i)
		{
			// Items are removed from the highest index down so earlier indices stay valid; for [0,
			// 2], index 2 goes first, then 0.
			MainGameBonusMonster bonusMonster = bonusMonsterObjList[deleteIndexs[i]];
			Destroy(bonusMonster.gameObject);
			bonusMonsterObjList.RemoveAt(deleteIndexs[i]);
		}
	}

	public void CreateTapGoodEffect(int score, Vector3 position)
	{
		GameObject effectObj = InstantiateManager.Instantiate(effectBaseObj, tapGoodEffect);
		// The copy is placed at the given world position and labelled with the score.
		effectObj.transform.position = position;

		BonusMonsterGoodEffect bonusMonsterGoodEffect = effectObj.GetComponent<BonusMonsterGoodEffect>();
		bonusMonsterGoodEffect.SetScoreText(score);
	}

	List<MonsterPosition> SearchBonusMonsterSpacePositionList()
	{
		// The list is copied so removals leave monsterPositions intact. Each live monster's edge
		// is struck out; if all three are taken, every edge is offered again, and two monsters can
		// then share one.
		List<MonsterPosition> spacePositions = new List<MonsterPosition>(monsterPositions);

		for (int i = 0; i < bonusMonsterObjList.Count; ++i)
		{
			MainGameBonusMonster bonusMonster = bonusMonsterObjList[i];

			if (spacePositions.Contains(bonusMonster.monsterPosition))
			{
				spacePositions.Remove(bonusMonster.monsterPosition);
			}
		}

		// 空きがなければ新しく作る
		if (spacePositions.Count == 0)
		{
			spacePositions = new List<MonsterPosition>(monsterPositions);
		}

		return spacePositions;
	}
}
