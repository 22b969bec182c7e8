/*
 * Shows story text one character at a time, based on Time.time. SetStoryMessageText clears the old
 * text and restarts the timer, and Update shows a prefix whose length grows with elapsed time. A
 * click after a short input delay jumps to the full text. Each time the text changes, the balloon
 * size is adjusted at the end of the frame, so the layout reflects the new text.
 */
using UnityEngine;
using UnityEngine.UI;

public class StoryTextController : SingletonBehaviour<StoryTextController>
{
	const float DEFAULT_IGNORE_INPUT_TIME = 0.1f;

	[SerializeField]
	private Text storyMessageText;
	[SerializeField]
	private float intervalForCharacterDisplay = 0.02f;        //1文字の表示にかかる時間

	private string currentText = string.Empty; //現在の文章
	private float defaultIntervalForCharacterDisplay;
	/// <summary>
	/// Time.time when the current line started; together with timeUntilDisplay it defines the
	/// reveal window.
	/// </summary>
	private float timeElapsed = 1.0f; //文字列の表示を開始した時間
	private float timeUntilDisplay;
	private int lastUpdateCharacter = -1; //表示中の文字数

	/// <summary>
	/// Debounce window: clicks within 0.1 s of a new line or a skip are ignored.
	/// </summary>
	private float ignoreInputTime = DEFAULT_IGNORE_INPUT_TIME;

	// Update is called once per frame
	void Update()
	{
		ignoreInputTime -= Time.deltaTime;
		ignoreInputTime = Mathf.Max(0, ignoreInputTime);

		if (!isCompleteDisplayText && ignoreInputTime == 0f && Input.GetMouseButtonUp(0))
		{
			// Setting the duration to zero makes the elapsed ratio clamp to 1, so the next reveal
			// shows the whole line.
			timeUntilDisplay = 0f;
			ignoreInputTime = DEFAULT_IGNORE_INPUT_TIME;
			CoroutineCommon.CallWaitForEndOfFrame(() => { SingletonBehaviour<StoryContentsView>.Instance.AdjustBalloonSize(false); });
		}

		//経過時間に応じて表示文字数を変更
		int displayCount = (int)(Mathf.Clamp01((Time.time - timeElapsed) / timeUntilDisplay) * currentText.Length);
		//表示文字数が前回の表示文字数と異なっていたら文字列を更新
		if (displayCount != lastUpdateCharacter)
		{
			//文字列を徐々に表示
			if (displayCount > 0)
			{
				storyMessageText.text = currentText.Substring(0, displayCount);
				CoroutineCommon.CallWaitForEndOfFrame(() => { SingletonBehaviour<StoryContentsView>.Instance.AdjustBalloonSize(false); });
			}

			lastUpdateCharacter = displayCount;
		}
	}

	//第二引数："イベント"情報等の行送りが必要な場合は、trueを指定、false:連結させたい場合
	public void SetStoryMessageText(string srcString, bool isClearOldText = false)
	{
		ignoreInputTime = DEFAULT_IGNORE_INPUT_TIME;

		isClearOldText = true;
		//第二引数がtrueなら、一旦クリアする
		if (isClearOldText)
		{
			this.storyMessageText.text = string.Empty;
		}
		//第二引数がfalseなら、改行を挿入する
		else
		{
			this.storyMessageText.text = this.storyMessageText.text + "\n" + srcString;
		}

		//文章を入替える
		currentText = srcString;
		//新しく表示する文章についての情報を再設定
		SetNextLine();

		//文字送りが無い場合
		if (intervalForCharacterDisplay == 0f)
		{
			CoroutineCommon.CallWaitForEndOfFrame(() => { SingletonBehaviour<StoryContentsView>.Instance.AdjustBalloonSize(false); });
		}
	}

	public bool isCompleteDisplayText
	{
		get
		{
			return Time.time > timeElapsed + timeUntilDisplay;
		}
	}

	private void SetNextLine()
	{
		//必要時間を計算
		timeUntilDisplay = currentText.Length * intervalForCharacterDisplay;
		//文字列の表示を開始した時間を取得
		timeElapsed = Time.time;
		//表示文字数もリセット
		lastUpdateCharacter = -1;
	}

	/// <summary>
	/// 文字送り速度の設定(フェスモード画面で使用)
	/// </summary>
	/// <param name="interval"></param>
	public void SetIntervalForCharacterDisplay(float interval)
	{
		// The inspector value is saved only the first time, while the saved default is still zero,
		// so repeated calls do not overwrite it.
		if (defaultIntervalForCharacterDisplay == 0f)
		{
			defaultIntervalForCharacterDisplay = intervalForCharacterDisplay;
		}
		intervalForCharacterDisplay = interval;
	}

	/// <summary>
	/// 文字送り速度の取得(キャラストーリー画面で使用)
	/// </summary>
	/// <returns></returns>
	public float GetIntervalForCharacterDisplay()
	{
		return this.intervalForCharacterDisplay;
	}

	/// <summary>
	/// 文字送り速度の初期化(フェスモード画面で使用)
	/// </summary>
	public void ResetIntervalForCharacterDisplay()
	{
		// Does nothing if SetIntervalForCharacterDisplay was never called.
		if (defaultIntervalForCharacterDisplay != 0f)
		{
			intervalForCharacterDisplay = defaultIntervalForCharacterDisplay;
		}
	}
}
