/*
 * Keeps the in-memory list of released interview memory IDs. The list is loaded from save data and
 * written back whenever a new ID is added. LoadRelasedInterviewMemoryIdList runs at startup before
 * any adds; an add made before the load would save a list holding only the new ID.
 */
using System.Collections.Generic;

public static class InterviewStoryMemoryUserDataManager {

	/// <summary>
	/// アンロックされた(インタビューに行ける)インタビューストーリーメモリーのidリスト
	/// </summary>
	private static List<string> releasedInterviewMemoryIdList = new List<string>();
	
	/// <summary>
	/// ストーリーメモリーのアンロック済み一覧を読み込む
	/// </summary>
	public static void LoadRelasedInterviewMemoryIdList() {

		releasedInterviewMemoryIdList = SaveDataManager.LoadReleasedInterviewMemoryIdList();

		// A null result from the save is replaced by an empty list, so the other methods never
		// meet null.
		if (releasedInterviewMemoryIdList == null) {
			releasedInterviewMemoryIdList = new List<string>();
		}
	}
	
	/// <summary>
	/// ストーリーメモリーをアンロック済みリストに追加
	/// </summary>
	public static void AddRelasedInterviewMemoryId(string memoryId) {

		// A duplicate ID is ignored, and nothing is saved for it.
		if (!releasedInterviewMemoryIdList.Contains(memoryId)) {
			releasedInterviewMemoryIdList.Add(memoryId);

			// The whole list is saved after each new ID.
			SaveDataManager.SaveReleasedInterviewMemoryIdList(releasedInterviewMemoryIdList);
		}
	}

	/// <summary>
	/// ストーリーメモリーがアンロック済みリストに含まれているか
	/// </summary>
	public static bool ContainsRelasedInterviewMemoryIdList(string memoryId) {
		return releasedInterviewMemoryIdList.Contains(memoryId);
	}

	/// <summary>
	/// ストーリーメモリーのidリストがすべてアンロック済みリストに含まれているか
	/// </summary>
	public static bool ContainsRelasedInterviewMemoryIdList(List<string> memoryIdList) {

		// Returns false at the first ID that is not released.
		foreach (var memoryId in memoryIdList) {
			if (!ContainsRelasedInterviewMemoryIdList(memoryId)) {
				return false;
			}
		}

		// An empty list gives true.
		return true;
	}

}
