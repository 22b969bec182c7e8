using System.Collections.Generic;
using UnityEngine;
using Dortefen.PageFlow;

/// <summary>
/// Collection screen: the CD collection, achievement and dictionary tabs.
/// </summary>
public class CollectionContentsView : SingletonBehaviour<CollectionContentsView>
{
	public static int nowSelectingAchieveId;

	public GameObject[] cdCollectionObjs = new GameObject[0];
	public GameObject[] achievementObjs = new GameObject[0];
	public GameObject[] dictionaryObjs = new GameObject[0];

	public GameObject cdCollectionNodeParentObj;
	public GameObject cdCollectionNodePrefab;

	void Start()
	{
		CreateCdCollectionNodes();
		SetActiveCdCollectionObjs();
	}

	/// <summary>
	/// A CD is collected once its song was cleared (every CD in the CD-complete debug mode).
	/// </summary>
	private void CreateCdCollectionNodes()
	{
		if (cdCollectionNodeParentObj == null || cdCollectionNodePrefab == null)
		{
			return;
		}
		bool isComplete = SingletonBehaviour<DebugManager>.Instance.isCdCollectionComplete;
		foreach (MusicMasterDataManager.MusicMasterData musicMasterData in MusicMasterDataManager.musicMasterData)
		{
			if (!isComplete && !MusicUserDataManager.IsClearedMusic(musicMasterData.musicId))
			{
				continue;
			}
			CdCollectionNodeContentsView node = InstantiateUtil.Instantiate(cdCollectionNodeParentObj, cdCollectionNodePrefab).GetComponent<CdCollectionNodeContentsView>();
			node.musicId = musicMasterData.musicId;
			node.songTitle.text = musicMasterData.musicTitle;
			node.cdJacketImage.sprite = musicMasterData.GetJackectSprite();
			node.newObj.SetActive(UserData.NewCollectionList.Contains(musicMasterData.musicId));
		}
		// The tiles show "new" on this visit only.
		UserData.NewCollectionList = new List<int>();
	}

	public void SetActiveCdCollectionObjs()
	{
		SetActiveTab(cdCollectionObjs);
	}

	public void SetActiveAchievementObjs()
	{
		SetActiveTab(achievementObjs);
	}

	public void SetActiveDictionaryObjs()
	{
		SetActiveTab(dictionaryObjs);
		UserData.IsNewDictionary = false;
	}

	private void SetActiveTab(GameObject[] activeObjs)
	{
		foreach (GameObject[] objs in new[] { cdCollectionObjs, achievementObjs, dictionaryObjs })
		{
			foreach (GameObject obj in objs)
			{
				obj.SetActive(objs == activeObjs);
			}
		}
	}

	public void AchievePopup(int achievementId)
	{
		nowSelectingAchieveId = achievementId;
		PopupManager.CreatePopup(PrefabConst.PopupPrefabName_Achievement);
	}
}
