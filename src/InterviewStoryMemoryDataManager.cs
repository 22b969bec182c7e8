/*
 * Holds the static table of interview groups and lookups over it. Each group has display text, a
 * header image index, an optional shop link and the story entries it unlocks. Story entries are
 * keyed by major and minor ID, joined as "major_minor" to form memory IDs.
 * GetInterviewMemoryTargetStoryData finds one entry by its IDs, and
 * GetInterviewMemoryDataMemoryIds lists the memory IDs of all entries not marked as coming soon.
 */
using System.Collections.Generic;

public static class InterviewStoryMemoryDataManager {

	public class InterviewMemoryData {

		public string title;
		public string description;
		/// <summary>
		/// The group without a shop link uses -1 here.
		/// </summary>
		public int headerImageIndex;

		/// <summary>
		/// The group that sets this false also passes empty strings for the URL and the label.
		/// </summary>
		public bool isVisibleShopLink;
		public string shopUrl;
		public string shopAnalyticsLabel;

		public InterviewMemoryTargetStoryData[] interviewMemoryTargetStoryDatas;

		/// <summary>
		/// The array of entries is kept as passed, not copied.
		/// </summary>
		public InterviewMemoryData(string title, string description, int headerImageIndex, bool isVisibleShopLink, string shopUrl, string shopAnalyticsLabel, InterviewMemoryTargetStoryData[] interviewMemoryTargetStoryDatas){
			this.title = title;
			this.description = description;
			this.headerImageIndex = headerImageIndex;
			this.isVisibleShopLink = isVisibleShopLink;
			this.shopUrl = shopUrl;
			this.shopAnalyticsLabel = shopAnalyticsLabel;
			this.interviewMemoryTargetStoryDatas = interviewMemoryTargetStoryDatas;
		}
	}

	/// <summary>
	/// アンロック対象のストーリーメモリデータ
	/// </summary>
	public class InterviewMemoryTargetStoryData {

		// メジャーID
		public int majorId;
		// マイナーID
		public int minorId;
		// アンロックに必要なカウント数
		public int releaseReqCnt;
		// ComingSoonかどうか
		public bool isComingSoon;

		/// <summary>
		/// 通常用
		/// </summary>
		public InterviewMemoryTargetStoryData(int majorId, int minorId, int releaseReqCnt = 1) {
			// The required count defaults to 1 when omitted.
			this.majorId = majorId;
			this.minorId = minorId;
			this.releaseReqCnt = releaseReqCnt;
			this.isComingSoon = false;
		}

		/// <summary>
		/// ComingSoon用
		/// </summary>
		public InterviewMemoryTargetStoryData(bool isComingSoon) {
			// Entries built this way keep majorId and minorId at 0, so GetMemoryId returns "0_0"
			// for them.
			this.isComingSoon = isComingSoon;
		}
		
		public string GetMemoryId() {
			// For example, majorId 12 and minorId 3 give "12_3".
			return this.majorId.ToString() + "_" + this.minorId.ToString();
		}
	}

	/// <summary>
	/// Every entry in this table uses the ID constructor with a count of 1, so none is marked as
	/// coming soon.
	/// </summary>
	public static InterviewMemoryData[] interviewMemoryDatas = new InterviewMemoryData[] {
		// セツナユメミシ
		new InterviewMemoryData(
			"「セツナユメミシ」特別インタビュー",
			"8/30発売のニューシングル「セツナユメミシ」！\n"
			+ "新着情報をどこよりも早く公開!!\n"
			+ "<color=yellow>制作秘話</color>を誰よりも早くチェックしよう！",
			0,
			true,
			"http://tower.jp/item/4544463",
			"SETSUNA",
			new InterviewMemoryTargetStoryData[] {
				new InterviewMemoryTargetStoryData(14, 1, 1),
				new InterviewMemoryTargetStoryData(14, 2, 1),
				new InterviewMemoryTargetStoryData(14, 3, 1),
				new InterviewMemoryTargetStoryData(14, 4, 1),
			}),
		// 黄昏シンフォニー
		new InterviewMemoryData(
			"「黄昏シンフォニー」特別インタビュー",
			"6/7発売のニューシングル「黄昏シンフォニー」の\nまだどこにも答えてない話しを読めるのはココだけ!!",
			1,
			true,
			"http://tower.jp/item/4484434",
			"TASOGARE",
			new InterviewMemoryTargetStoryData[] {
				new InterviewMemoryTargetStoryData(11, 1, 1),
				new InterviewMemoryTargetStoryData(11, 2, 1),
			}),
		// PARADISE
		new InterviewMemoryData(
			"「PARADISE」特別インタビュー",
			"SELRILIX最新アルバム「PARADISE」\n発売を記念して各曲の裏話を\n「ぶっちゃけトーーク！」\n\nお友達にも教えてあげてね！",
			2,
			true,
			"http://tower.jp/item/4423303",
			"PARADISE",
			new InterviewMemoryTargetStoryData[] {
				new InterviewMemoryTargetStoryData(12, 1, 1),
				new InterviewMemoryTargetStoryData(12, 2, 1),
				new InterviewMemoryTargetStoryData(12, 3, 1),
				new InterviewMemoryTargetStoryData(12, 4, 1),
				new InterviewMemoryTargetStoryData(12, 5, 1),
				new InterviewMemoryTargetStoryData(12, 6, 1),
				new InterviewMemoryTargetStoryData(12, 7, 1),
				new InterviewMemoryTargetStoryData(12, 8, 1),
				new InterviewMemoryTargetStoryData(12, 9, 1),
				new InterviewMemoryTargetStoryData(12, 10, 1),
				new InterviewMemoryTargetStoryData(12, 11, 1),
				new InterviewMemoryTargetStoryData(12, 12, 1),
				new InterviewMemoryTargetStoryData(12, 13, 1),
				new InterviewMemoryTargetStoryData(12, 14, 1),
				new InterviewMemoryTargetStoryData(12, 15, 1),
				new InterviewMemoryTargetStoryData(12, 16, 1),
				new InterviewMemoryTargetStoryData(12, 17, 1),
			}),
		// その他インタビュー
		new InterviewMemoryData(
			"その他インタビュー！",
			"他のインタビューでは聞かなそうな、\n"
			+ "ニッチな話しをいっぱい聞いてきました！\n"
			+ "読むとSELRILIXがもっと身近に感じられるかも？！",
			-1,
			false,
			string.Empty,
			string.Empty,
			new InterviewMemoryTargetStoryData[] {
				new InterviewMemoryTargetStoryData(13, 1, 1),
				new InterviewMemoryTargetStoryData(13, 2, 1),
				new InterviewMemoryTargetStoryData(13, 3, 1),
				new InterviewMemoryTargetStoryData(13, 4, 1),
			}),
	};

	/// <summary>
	/// Linear scan through the groups in declaration order, then through the entries in each group.
	/// </summary>
	public static InterviewMemoryTargetStoryData GetInterviewMemoryTargetStoryData(int majorId, int minorId) {

		foreach (var interviewMemoryData in interviewMemoryDatas) {
			foreach (var interviewMemoryTargetStoryData in interviewMemoryData.interviewMemoryTargetStoryDatas) {
				if (majorId == interviewMemoryTargetStoryData.majorId &&
					 minorId == interviewMemoryTargetStoryData.minorId) {

					// The first entry with a matching pair is returned, even if a later group
					// repeats the same IDs.
					return interviewMemoryTargetStoryData;
				}
			}
		}

		// Null when no entry matches, so callers must check the result.
		return null;
	}

	/// <summary>
	/// インタビュー対象のストーリーメモリデータのメモリーIdのリストを取得する
	/// </summary>
	public static List<string> GetInterviewMemoryDataMemoryIds() {
		List<string> interviewMemoryDataMemoryIds = new List<string>();

		foreach (var interviewMemoryData in interviewMemoryDatas) {
			foreach (var interviewMemoryTargetStoryData in interviewMemoryData.interviewMemoryTargetStoryDatas) {
				// Coming-soon entries are left out, so the "0_0" ID they would produce never
				// appears in the list.
				if (!interviewMemoryTargetStoryData.isComingSoon) {
					// ComingSoon以外
					interviewMemoryDataMemoryIds.Add(interviewMemoryTargetStoryData.GetMemoryId());
				}
			}
		}

		// A new list on each call, ordered by group and then by entry.
		return interviewMemoryDataMemoryIds;
	}
}
