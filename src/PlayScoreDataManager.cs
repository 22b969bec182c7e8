/*
 * Keeps the running combo, score, miss and star counts and writes each into its UI text on every
 * change. It also tracks the best combo and the accumulated bonus monster score. Full combo is
 * judged against the chart totals from PlayMusicDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayScoreDataManager : SingletonBehaviour<PlayScoreDataManager>
{
	public Text comboText;
	public Text scoreText;
	public Text missText;
	public Text starText;

	public int comboCount;
	public int scoreCount;
	public int missCount;
	public int starCount;

	public int maxComboCount;

	// ボーナスモンスター
	public int bonusMonsterScore;

	public void Init()
	{
		// Init returns every count to 0, including bonusMonsterScore, which has no text of its own
		// here.
		maxComboCount = 0;
		bonusMonsterScore = 0;
		SetCombo();
		SetScore();
		SetMiss();
		SetStar();
	}

	public void AddCombo(int value = 1)
	{
		comboCount += value;
		comboText.text = comboCount.ToString();
		CheckMaxCombo();
	}
	public void AddScore(int value = 1)
	{
		scoreCount += value;
		scoreText.text = scoreCount.ToString();
	}
	public void AddMiss(int value = 1)
	{
		missCount += value;
		missText.text = missCount.ToString();
	}
	public void AddStar(int value = 1)
	{
		starCount += value;
		starText.text = starCount.ToString();
	}

	public void SetCombo(int value = 0)
	{
		comboCount = value;
		comboText.text = comboCount.ToString();
		// Setting the combo back to 0 leaves maxComboCount at its best value.
		CheckMaxCombo();
	}
	public void SetScore(int value = 0)
	{
		scoreCount = value;
		scoreText.text = scoreCount.ToString();
	}
	public void SetMiss(int value = 0)
	{
		missCount = value;
		missText.text = missCount.ToString();
	}
	public void SetStar(int value = 0)
	{
		starCount = value;
		starText.text = starCount.ToString();
	}

	void CheckMaxCombo()
	{
		if (comboCount > maxComboCount)
		{
			maxComboCount = comboCount;
		}
	}
	public bool IsFullCombo()
	{
		int noteCount = PlayMusicDataManager.GetMusicNoteDataCount();
		int starAndChargedCount = PlayMusicDataManager.GetMusicStarAndChargeDataCount();
		// Stars and holds are counted toward the combo too, each hold twice, so 100 notes, 20
		// stars and 5 holds need a combo of 130.
		return (comboCount >= (noteCount + starAndChargedCount));
	}
	/// <summary>
	/// フルコンボをセット
	/// ギブアップ時の処理で使用
	/// </summary>
	public void SetFullCombo()
	{
		int noteCount = PlayMusicDataManager.GetMusicNoteDataCount();
		int starAndChargedCount = PlayMusicDataManager.GetMusicStarAndChargeDataCount();
		// With the same numbers this sets combo 130, score 100, miss 0 and star 30, because the
		// star count takes stars plus the doubled holds.
		SetCombo(noteCount + starAndChargedCount);
		SetScore(noteCount);
		SetMiss();
		SetStar(starAndChargedCount);
	}
	public void AddBonusMonsterScore(int score)
	{
		bonusMonsterScore += score;
	}
}
