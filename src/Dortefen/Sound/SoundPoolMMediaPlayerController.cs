using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace Dortefen.Sound
{
	/// <summary>
	/// Copies clips into app storage and holds a native sound pool and a native media player.
	/// Volume and playback members are empty or return zero, false or an empty list.
	/// </summary>
	public class SoundPoolMMediaPlayerController : SoundController
	{
		MMediaPlayer mMediaPlayer;
		SoundPoolPlayer soundPoolPlayer;
		public int sndID = 0;



		/// <summary>
		/// Unity calls this when the component is destroyed. It frees the native players even if
		/// Destroy was never called.
		/// </summary>
		void OnDestroy()
		{
			DestroySoundPoolPlayer();
			DestroyMMediaPlayer();
		}

		/// <summary>
		/// 数据释放
		/// </summary>
		public override void Destroy()
		{
			DestroySoundPoolPlayer();
			DestroyMMediaPlayer();
		}

		/// <summary>
		/// SoundPool释放
		/// </summary>
		public void DestroySoundPoolPlayer()
		{
			if (soundPoolPlayer != null)
			{
				soundPoolPlayer.Delete();
				// Clearing the field makes a second call a no-op, so Destroy followed by OnDestroy
				// frees the pool only once.
				soundPoolPlayer = null;
			}
		}

		/// <summary>
		/// MMediaPlayer释放
		/// </summary>
		public void DestroyMMediaPlayer()
		{
			if (mMediaPlayer != null)
			{
				mMediaPlayer.Delete();
				// Clearing the field makes a repeated release a no-op.
				mMediaPlayer = null;
			}
		}


		//----------------------------------------------------------------------
		/// <summary>
		/// 初期化
		/// </summary>
		public override void Init(GameObject gameObject, bool isMute, float volumeBGM, float volumeSE, float volumeVoice)
		{
			// The coroutine returns at its first yield, so Init finishes and ChangeVolume runs
			// before either player exists. The players appear only after both file copies
			// complete.
			StartCoroutine(SetAndroidSoundPlayer());
			ChangeVolume(isMute, volumeBGM, volumeSE, volumeVoice);
		}

		/// <summary>
		/// 現在のBGM音量
		/// </summary>
		public override float NowBGMVolum
		{
			set
			{
			}
			get
			{
				return 0f;
			}
		}

		/// <summary>
		/// 音量変更
		/// </summary>
		public override void ChangeVolume(bool isMute, float volumeBGM, float volumeSE, float volumeVoice)
		{

		}

		//----------------------------------------------------------------------
		/// <summary>
		/// 音量設定
		/// </summary>
		public override void SetVolume(float volume)
		{
			// Only the BGM and SE volumes are forwarded. Voice volume is left unchanged.
			SetVolumeBGM(volume);
			SetVolumeSE(volume);
		}

		//----------------------------------------------------------------------
		/// <summary>
		/// Mute設定
		/// </summary>
		public override void SetMute(bool isMute)
		{

		}

		/// <summary>
		/// 音源名リスト(読み取り専用)
		/// </summary>
		public override List<string> NameListBGM()
		{
			// A new empty list is returned on each call, so callers cannot change shared state
			// through it.
			return new List<string>();
		}

		// ===== BGM =====

		/// <summary>
		/// BGM再生
		/// </summary>
		public override void PlayBGM(string BGMAudioClipName, bool isLoop = true, float startTime = 0f)
		{

		}

		/// <summary>
		/// BGM再生
		/// </summary>
		public override void PlayBGM(AudioClip audioClip, bool isLoop = true, float startTime = 0f)
		{

		}

		/// <summary>
		/// BGM停止
		/// </summary>
		public override void StopBGM()
		{

		}

		/// <summary>
		/// BGM音量
		/// </summary>
		public override void SetVolumeBGM(float volume)
		{

		}

		/// <summary>
		/// BGM再生中か取得
		/// </summary>
		public override bool IsPlayingBGM()
		{
			return false;
		}
		/// <summary>
		/// BGM再生中か取得
		/// </summary>
		public override bool IsPlayingBGM(string BGMAudioClipName)
		{
			return false;
		}


		/// <summary>
		/// BGM一時停止
		/// </summary>
		public override void PauseBGM()
		{

		}

		/// <summary>
		/// BGM再スタート
		/// </summary>
		public override void RestartBGM()
		{

		}


		/// <summary>
		/// BGMを事前ロード
		/// </summary>
		public override void LoadBGM(string path, bool isCache = false)
		{

		}

		/// <summary>
		/// BGMを事前ロード
		/// </summary>
		public override void LoadBGM(AudioClip audioClip, bool isCache = false)
		{

		}

		/// <summary>
		/// キャッシュBGMの破棄
		/// </summary>
		public override void ReleaseBGM()
		{

		}

		/// <summary>
		/// BGM再生時間取得
		/// </summary>
		public override float GetBGMPlayTime()
		{
			return 0f;
		}

		/// <summary>
		/// BGM長さ取得
		/// </summary>
		public override float GetBGMLength()
		{
			return 0f;
		}

		/// <summary>
		/// BGMピッチ設定(1が基準)
		/// </summary>
		public override void SetBGMPitch(float pitch)
		{

		}

		/// <summary>
		/// 音源名リスト(読み取り専用)
		/// </summary>
		public override List<string> NameListSE()
		{
			return new List<string>();
		}

		// ===== SE =====

		/// <summary>
		/// SE再生
		/// </summary>
		public override void PlaySE(string SEAudioClipName, bool isLoop = false)
		{

		}

		/// <summary>
		/// SE再生
		/// </summary>
		public override void PlaySE(AudioClip audioClip, bool isLoop = false)
		{

		}

		/// <summary>
		/// SE停止
		/// </summary>
		public override void StopSE()
		{

		}

		/// <summary>
		/// SE停止
		/// </summary>
		public override void StopSE(string SEAudioClipName, bool isStopJustForOne = false)
		{

		}

		/// <summary>
		/// SEループ停止
		/// </summary>
		public override void StopLoopSE()
		{

		}

		/// <summary>
		/// SEループ停止
		/// </summary>
		public override void StopLoopSE(string SEAudioClipName, bool isStopJustForOne = false)
		{

		}

		/// <summary>
		/// SE音量
		/// </summary>
		public override void SetVolumeSE(float volume)
		{

		}

		/// <summary>
		/// SE再生中か取得
		/// </summary>
		public override bool IsPlayingSE(int trackIndex)
		{
			return false;
		}

		/// <summary>
		/// SE再生中か取得
		/// </summary>
		public override bool IsPlayingSE(string SEAudioClipName)
		{
			return false;
		}

		/// <summary>
		/// SE一時停止
		/// </summary>
		public override void PauseSE(int trackIndex)
		{

		}

		/// <summary>
		/// SE再スタート
		/// </summary>
		public override void RestartSE(int trackIndex)
		{

		}

		/// <summary>
		/// SEを事前ロード
		/// </summary>
		public override void LoadSE(string path, bool isCache = false)
		{

		}

		/// <summary>
		/// SEを事前ロード
		/// </summary>
		public override void LoadSE(AudioClip audioClip, bool isCache = false)
		{

		}

		/// <summary>
		/// キャッシュの破棄
		/// </summary>
		public override void ReleaseSE()
		{

		}

		/// <summary>
		/// 音源名リスト(読み取り専用)
		/// </summary>
		public override List<string> NameListVoice()
		{
			return new List<string>();
		}

		// ===== Voice =====

		/// <summary>
		/// Voice再生
		/// </summary>
		public override void PlayVoice(string VoiceAudioClipName, bool isLoop = false)
		{

		}

		/// <summary>
		/// Voice再生
		/// </summary>
		public override void PlayVoice(AudioClip audioClip, bool isLoop = false)
		{

		}

		/// <summary>
		/// Voice停止
		/// </summary>
		public override void StopVoice()
		{

		}

		/// <summary>
		/// Voice停止
		/// </summary>
		public override void StopVoice(string VoiceAudioClipName)
		{

		}

		/// <summary>
		/// Voiceループ停止
		/// </summary>
		public override void StopLoopVoice()
		{

		}
		/// <summary>
		/// Voice音量
		/// </summary>
		public override void SetVolumeVoice(float volume)
		{

		}

		/// <summary>
		/// Voice再生中か取得
		/// </summary>
		public override bool IsPlayingVoice(int trackIndex)
		{
			return false;
		}

		/// <summary>
		/// Voice一時停止
		/// </summary>
		public override void PauseVoice(int trackIndex)
		{

		}

		/// <summary>
		/// Voice再スタート
		/// </summary>
		public override void RestartVoice(int trackIndex)
		{

		}

		/// <summary>
		/// Voiceを事前ロード
		/// </summary>
		public override void LoadVoice(string path, bool isCache = false)
		{

		}

		/// <summary>
		/// Voiceを事前ロード
		/// </summary>
		public override void LoadVoice(AudioClip audioClip, bool isCache = false)
		{

		}

		/// <summary>
		/// キャッシュの破棄
		/// </summary>
		public override void ReleaseVoice()
		{

		}

		// -----

		/// <summary>
		/// SoundPool初期化
		/// </summary>
		void InitSoundPoolPlayer(string path)
		{
			soundPoolPlayer = new SoundPoolPlayer();
			if ((soundPoolPlayer != null) && soundPoolPlayer.Create(1))
			{
				// sndID is set only when Create succeeds. Otherwise it keeps its previous value,
				// which is 0 on a fresh component.
				sndID = soundPoolPlayer.LoadSoundData(path, 1);
			}
		}

		/// <summary>
		/// MMediaPlayer初期化
		/// </summary>
		void InitMMediaPlayer(string path)
		{
			mMediaPlayer = new MMediaPlayer();
			if ((mMediaPlayer != null) && mMediaPlayer.Create())
			{
				// If Create fails, mMediaPlayer stays non-null with nothing loaded, and teardown
				// still calls Delete on it.
				mMediaPlayer.LoadSoundData(path);
			}
		}

		/// <summary>
		/// SoundPool初期化
		/// </summary>
		IEnumerator SetAndroidSoundPlayer()
		{
			// On Android the streaming assets sit inside the packaged app and cannot be opened
			// with File, so each clip is read through WWW and written to persistent storage. The
			// native players then get an ordinary file path.
			var path = Application.streamingAssetsPath + "/se_yes.wav";
			var lpath = Application.persistentDataPath + "/se_yes.wav";
			var spath = Application.streamingAssetsPath + "/bgm_title.wav";
			var slpath = Application.persistentDataPath + "/bgm_title.wav";
			var www = new WWW(path);
			// Both copies must finish before either player is built, because the players read the
			// copied file at lpath, not the bundled one.
			yield return www;
			// WriteAllBytes replaces any copy left from an earlier run, so every start rewrites
			// both files.
			File.WriteAllBytes(lpath, www.bytes);
			var swww = new WWW(spath);
			yield return swww;
			File.WriteAllBytes(slpath, swww.bytes);
			
			// The sound pool gets the copied effect clip and the media player the copied music.
			InitSoundPoolPlayer(lpath);
			InitMMediaPlayer(slpath);
		}

		public override float GetBgmSourceVolume()
		{
			return 0;
		}
	}
}
