/*
 * Holds sprite and audio references assigned in the inspector and serves them by index or by
 * sprite name. Most index getters check only the upper bound and fall back to element 0, so an
 * index at or past the end gets the first asset. A negative index, or an empty array in the
 * fallback, throws IndexOutOfRangeException. The achievement, sign and interview getters return
 * null instead, and only the interview getters also reject negative indexes.
 */
using UnityEngine;

public class ResourceDataManager : SingletonBehaviour<ResourceDataManager>
{
	/// <summary>
	/// One entry per skin, grouping its visuals with its tap and finish sounds; GetSkinResources
	/// returns the whole group.
	/// </summary>
	[System.Serializable]
	public class SkinResources
	{
		public Sprite backGround;
		public Sprite monster;
		public Sprite bar;
		public Sprite accessory;
		public Sprite skinSelectIcon;
		public AudioClip noteTapSound;
		public AudioClip starTapSound;
		public AudioClip finishSound;
	}

	[System.Serializable]
	public class InterviewHeaderImage
	{
		[Tooltip("インタビューヘッダー画像")]
		public Sprite interviewHeaderSprits;
		[Tooltip("インタビューCDジャケット画像")]
		public Sprite interviewCdJacketSprits;
	}

	/// <summary>
	/// The getters index these arrays directly, so the inspector order shown in each tooltip
	/// defines the ids.
	/// </summary>
	[Tooltip("CDジャケット画像　jacketID順に設定する")]
	public Sprite[] cdJacketSprits;
	[Tooltip("CDレアリティフレーム画像　レアリティの高い順に設定する")]
	public Sprite[] cdRarityFrameSprits;
	[Tooltip("惑星画像　ステージ順に設定する")]
	public Sprite[] planetSprits;
	[Tooltip("エール星画像　解放順に設定する")]
	public Sprite[] yellPlanetSprits;
	[Tooltip("スコアランク画像　ランクの高い順に設定する")]
	public Sprite[] scoreRankSprits;
	[Tooltip("スキン画像　スキンID順に設定する")]
	public SkinResources[] skinResources;
	[SerializeField]
	private Sprite[] storyCharacterSprites;
	[SerializeField]
	private Sprite[] storyBackgroundSprites;
	[Tooltip("実績画像　ID順に設定する")]
	[SerializeField]
	private Sprite[] achievementIconSprites;
	[Tooltip("サイン画像")]
	public Sprite[] signSprits;
	[Tooltip("Rankersスキン背景画像")]
	public Sprite rankersSkinBg;
	[Tooltip("インタビューヘッダー画像　headerIndex順に設定する")]
	public InterviewHeaderImage[] interviewHeaderImages;

	/// <summary>
	/// Example: with 10 jackets, jacketId 12 returns cdJacketSprits[0], while jacketId -1 throws.
	/// </summary>
	public Sprite GetCdJacketSprite(int jacketId)
	{
		if (jacketId < cdJacketSprits.Length)
		{
			return cdJacketSprits[jacketId];
		}
		return cdJacketSprits[0];
	}

	public Sprite GetCdRarityFrameSprite(int rarityIndex)
	{
		if (rarityIndex < cdRarityFrameSprits.Length)
		{
			return cdRarityFrameSprits[rarityIndex];
		}
		return cdRarityFrameSprits[0];
	}

	public Sprite GetPlanetSprite(int stageId)
	{
		if (stageId < planetSprits.Length)
		{
			return planetSprits[stageId];
		}
		return planetSprits[0];
	}

	public Sprite GetYellPlanetSprite(int index)
	{
		if (index < yellPlanetSprits.Length)
		{
			return yellPlanetSprits[index];
		}
		return yellPlanetSprits[0];
	}

	public Sprite GetScoreRankSprit(int rankValue)
	{
		if (rankValue < scoreRankSprits.Length)
		{
			return scoreRankSprits[rankValue];
		}
		return scoreRankSprits[0];
	}

	public SkinResources GetSkinResources(int skinId)
	{
		if (skinId < skinResources.Length)
		{
			return skinResources[skinId];
		}
		return skinResources[0];
	}

	/// <summary>
	/// A linear search by asset name: the first match wins when names repeat, and null is returned
	/// when none match.
	/// </summary>
	public Sprite GetStoryCharacterSprite(string srcName)
	{
		foreach (Sprite characterSprite in storyCharacterSprites)
		{
			if (characterSprite.name == srcName)
			{
				return characterSprite;
			}
		}

		return null;
	}

	/// <summary>
	/// Unlike the character lookup, an unmatched name falls back to the first background, so a
	/// non-empty array always yields a sprite.
	/// </summary>
	public Sprite GetStoryBackgroundSprite(string srcName)
	{
		foreach (Sprite backgroundSprite in storyBackgroundSprites)
		{
			if (backgroundSprite.name == srcName)
			{
				return backgroundSprite;
			}
		}

		return storyBackgroundSprites[0];
	}

	/// <summary>
	/// Out-of-range ids return null rather than a fallback, so callers must handle a missing icon.
	/// </summary>
	public Sprite GetAchievementIconSprite(int id)
	{
		if (id < achievementIconSprites.Length)
		{
			return achievementIconSprites[id];
		}

		return null;
	}

	public Sprite GetSignSprite(int index)
	{
		if (index < signSprits.Length)
		{
			return signSprits[index];
		}
		return null;
	}

	/// <summary>
	/// Both bounds are checked, so -1 and too-large indexes return null rather than throwing.
	/// </summary>
	public Sprite GetInterviewHeaderSprit(int index)
	{
		if (index < interviewHeaderImages.Length && index >= 0)
		{
			return interviewHeaderImages[index].interviewHeaderSprits;
		}
		return null;
	}

	/// <summary>
	/// Reads the same entry as GetInterviewHeaderSprit, so a header and its jacket share one index.
	/// </summary>
	public Sprite GetInterviewCdJacketSprit(int index)
	{
		if (index < interviewHeaderImages.Length && index >= 0)
		{
			return interviewHeaderImages[index].interviewCdJacketSprits;
		}
		return null;
	}
}
