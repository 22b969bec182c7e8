/*
 * Shows a bonus score as a plus-prefixed label, so 50 becomes "+50".
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusMonsterGoodEffect : MonoBehaviour
{
	public Text scoreText;

	public void SetScoreText(int score)
	{
		scoreText.text = string.Format("+{0}", score.ToString());
	}
}
