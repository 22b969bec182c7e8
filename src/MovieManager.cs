/*
 * Plays full-screen movies named by the enum. PlayMovie turns an enum value into a file name such
 * as "Staffroll.mp4" and starts the Play coroutine. Play sets the static isPlaying flag, so a
 * request made while another is running is dropped.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ムービー管理クラス
/// </summary>
public class MovieManager : SingletonBehaviour<MovieManager>
{
	/// <summary>
	/// ムービー名
	/// </summary>
	public enum Movie
	{
		Staffroll
	}

	/// <summary>
	/// 再生中かどうか
	/// </summary>
	static bool isPlaying = false;

	/// <summary>
	/// ムービー再生
	/// </summary>
	/// <param name="movie">再生するMovieの種類</param>
	public void PlayMovie(Movie movie)
	{
		string name = movie.ToString() + ".mp4";
		StartCoroutine (Play(name));
	}

	/// <summary>
	/// ムービー再生処理本体
	/// </summary>
	/// <param name="name">再生したいMovie</param>
	private IEnumerator Play(string name)
	{
		yield return 0;
		// This check runs after the first yield, so the flag is read one frame after PlayMovie was
		// called.
		if (string.IsNullOrEmpty (name) || isPlaying) 
		{
			yield break;
		}
		
		isPlaying = true;

		yield return new WaitForSeconds(0.1f);
		
		yield return new WaitForEndOfFrame();
		Handheld.PlayFullScreenMovie (name, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);
		
		yield return new WaitForEndOfFrame ();
		yield return new WaitForSeconds(0.1f);
		yield return new WaitForEndOfFrame();
		
		isPlaying = false;
	}

}
