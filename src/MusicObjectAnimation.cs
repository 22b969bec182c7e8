/*
 * Plays a note's or star's entry and exit animations, each at most once per instance.
 */
using UnityEngine;

public class MusicObjectAnimation : MonoBehaviour {

	public enum MusicObjectType {
		Note,
		Star,
	}

	public MusicObjectType musicObjectType;
	
	public Animator animator;
	/// <summary>
	/// Once set, these flags are never cleared, so a repeated call returns without replaying.
	/// </summary>
	private bool isPlayedJustEntry = false;
	private bool isPlayedJustExit = false;

	public void PlayJustEntry () {
		if (isPlayedJustEntry) {
			return;
		}
		isPlayedJustEntry = true;

		// The key is chosen by object type, for example "StarJustEntry" for a star, and played
		// through AnimatorUtil.
		string animationKey = string.Empty;
		switch(musicObjectType)
		{
		case MusicObjectType.Note:
			animationKey = "NoteJustEntry";
			break;
		case MusicObjectType.Star:
			animationKey = "StarJustEntry";
			break;
		}

		AnimatorUtil.Play (animator, animationKey);
	}

	public void PlayJustExit () {
		if (isPlayedJustExit) {
			return;
		}
		isPlayedJustExit = true;

		string animationKey = string.Empty;

		switch(musicObjectType)
		{
		case MusicObjectType.Note:
			animationKey = "NoteJustExit";
			break;
		case MusicObjectType.Star:
			animationKey = "StarJustExit";
			break;
		}

		AnimatorUtil.Play (animator, animationKey);
	}
}
