/*
 * Drives one bonus monster that peeks in from the top, right or left edge for a fixed window and
 * can be tapped once. The manager calls Init once, then calls UpdateProcess every frame with the
 * current song time until it returns true, and destroys the monster at that point. A tap arriving
 * through the tap controller swaps the sprite, plays the tap tween, freezes the movement and
 * reports the scheduled time and the stored position to DiskController.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameBonusMonster : SingletonBehaviour<MainGameBonusMonster>
{
	Vector2 monsterMovePointTop = new Vector2(567, 767);
	Vector2 monsterMovePointBottom = new Vector2(-567, -767);
	Vector2 monsterMovePointRight = new Vector2(275, 475);
	Vector2 monsterMovePointLeft = new Vector2(-275, -475);
	Vector2 monsterCreateRangeX = new Vector2(-150, 150);
	Vector2 monsterCreateRangeY = new Vector2(450, -50);
	public Transform moveTarget;
	public Image monsterImage;
	public uTools.uTweener tapAnimation;
	public Transform[] rotateTarget;
	public MainGameBonusMonsterTapController bonusMonsterTapController;

	bool isTaped;
	float createTime;
	float popTime;
	Vector2 toMonsterPoint;
	Sprite monsterTouchSprite;
	Vector3 tapGoodEffectPosition;

	public MainGameBonusMonsterManager.MonsterPosition monsterPosition;

	public void Init(float createTime, float popTime, MainGameBonusMonsterManager.BonusMonsterSpriteDate bonusMonsterSpriteDate, MainGameBonusMonsterManager.MonsterPosition monsterPosition)
	{
		this.createTime = createTime;
		this.popTime = popTime;
		this.monsterPosition = monsterPosition;
		monsterTouchSprite = bonusMonsterSpriteDate.touchSprite;

		// ポジションをセット
		SetMonsterPosition(monsterPosition);

		// 画像をセット
		monsterImage.sprite = bonusMonsterSpriteDate.defaultSprite;
		Vector3 nextPosition = monsterImage.transform.localPosition;
		nextPosition.y = bonusMonsterSpriteDate.offsetPositionY;
		monsterImage.transform.localPosition = nextPosition;

		// 当たり判定を無効に
		bonusMonsterTapController.raycastTarget.raycastTarget = false;
	}
	/// <summary>
	/// Top picks a random X in -150..150 with Y 0. Right and Left pick a random Y between the
	/// bounds of monsterCreateRangeY, with X 0. The object and each rotateTarget get the same Z
	/// rotation, so toMonsterPoint, which is (0, -200) in every case, moves the monster in the
	/// rotated local frame.
	/// </summary>
	void SetMonsterPosition(MainGameBonusMonsterManager.MonsterPosition monsterPosition)
	{
		float moveX = 0;
		float moveY = 0;
		Vector3 defaultAngle = Vector3.zero;
		switch (monsterPosition)
		{
		case MainGameBonusMonsterManager.MonsterPosition.Top:
			moveX = Random.Range(monsterCreateRangeX.x, monsterCreateRangeX.y);
			toMonsterPoint = new Vector2(0, monsterMovePointTop.x - monsterMovePointTop.y);
			defaultAngle = new Vector3(0, 0, 180);
			break;
		case MainGameBonusMonsterManager.MonsterPosition.Right:
			moveY = Random.Range(monsterCreateRangeY.x, monsterCreateRangeY.y);
			toMonsterPoint = new Vector2(0, monsterMovePointRight.x - monsterMovePointRight.y);
			defaultAngle = new Vector3(0, 0, 90);
			break;
		case MainGameBonusMonsterManager.MonsterPosition.Left:
			moveY = Random.Range(monsterCreateRangeY.x, monsterCreateRangeY.y);
			toMonsterPoint = new Vector2(0, monsterMovePointRight.x - monsterMovePointRight.y);
			defaultAngle = new Vector3(0, 0, 270);
			break;
		}

		transform.localPosition = new Vector2(moveX, moveY);
		transform.localEulerAngles = defaultAngle;

		for (int i = 0; i < rotateTarget.Length; ++i)
		{
			rotateTarget[i].localEulerAngles = defaultAngle;
		}

		// This world position is captured once at spawn and reused later for the tap report.
		tapGoodEffectPosition = transform.position;
	}

	public bool UpdateProcess(float nowTime)
	{
		// Before createTime the elapsed time is negative and per clamps to 0, so the monster waits
		// at its base. With popTime 2 and createTime 10, it travels from time 10 to time 12, and
		// the method returns true from 12 on, whether it was tapped or not.
		float elapsedTime = nowTime - createTime;
		// 戻りの位置を計算
		float per = Mathf.Clamp01(elapsedTime / popTime);
		// 戻る位置を計算
		if (!isTaped)
		{
			moveTarget.localPosition = Vector2.Lerp(Vector2.zero, toMonsterPoint, per);
			// 当たり判定を有効に
			if (nowTime >= (createTime - 0.1f))
			{
				bonusMonsterTapController.raycastTarget.raycastTarget = true;
			}
		}
		if (per >= 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public void MonsterTap()
	{
		// Repeat taps are ignored, so the score is reported at most once per monster.
		if (isTaped) {
			return;
		}
		isTaped = true;
		SingletonBehaviour<DiskController>.Instance.MonsterTap(createTime, tapGoodEffectPosition);
		// 画像の変更
		monsterImage.sprite = monsterTouchSprite;
		// アニメーション再生
		tapAnimation.Play ();
	}
}
