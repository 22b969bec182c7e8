/*
 * Runs a three-window stage select tutorial. A step counter chooses what each TutorialNext call
 * shows. The final window also slides the dialog down, and shows an arrow once the slide ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TutorialStageSelectContentsView : SingletonBehaviour<TutorialStageSelectContentsView>
{
	public GameObject popupDialogObj;
	public GameObject window1st;
	public GameObject window2nd;
	public GameObject window3rd;
	public GameObject window3rdUfoArrowObj;

    private const float window3rdDialogPosiY = -150.0f;

	/// <summary>
	/// Counts TutorialNext calls; Init does not reset it.
	/// </summary>
	private int step;

	// Use this for initialization
	void Start ()
	{
		Init ();
	}

	public void Init()
	{
		window1st.SetActive (true);
		window2nd.SetActive (false);
		window3rd.SetActive (false);
		window3rdUfoArrowObj.SetActive (false);
	}

	public void TutorialNext()
	{
		//デバッグモード(削除)対策
		if (SingletonBehaviour<DebugManager>.Instance.IsOfficialMode() && step == 0)
		{
			step++;
		}

		switch (step)
		{
		case 0:
			window1st.SetActive (false);
			window2nd.SetActive (true);
			break;
		case 1:
			UserData.TutorialStageSelect = true;
			window1st.SetActive (false);
			window2nd.SetActive (false);
			window3rd.SetActive (true);
            // The dialog moves to local y -150 over 0.5 s, and the coroutine waits the same 0.5 s
            // before showing the arrow.
            iTween.MoveTo(popupDialogObj, iTween.Hash("y", window3rdDialogPosiY, "time", 0.5f, "islocal", true));
            StartCoroutine (WindowMoveCoroutine ());
			break;
		// Calls after the third window change nothing, but still raise the counter.
		default:
			break;
		}
		step++;
	}

	private IEnumerator WindowMoveCoroutine()
	{
		yield return new WaitForSeconds(0.5f);
		window3rdUfoArrowObj.SetActive (true);
	}
	
}
