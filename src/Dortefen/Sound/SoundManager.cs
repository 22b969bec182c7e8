/*
 * Keeps one AudioSource for the BGM, added on first use, and a growing pool of AudioSources for
 * sound effects, all on this object. Clips come through GetClip, which caches them by file name. A
 * BGM fade runs as one coroutine held in bgmFadeCoroutine. Each call that sets or stops the BGM
 * ends that coroutine first, so two fades never write the volume at once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Dortefen.Sound {
    /// <summary>
    /// Plays the BGM and the sound effects through AudioSources on this object. Clips are loaded
    /// from Resources by name (LoadBGM keeps a loaded clip under its file name). The BGM's play time
    /// is the music clock of the game.
    /// </summary>
    public class SoundManager : SingletonBehaviour<SoundManager> {
        /// <summary>
        /// Raised at the end of PlayBGMFadeOutIn's coroutine only, not after PlayBGMFadeOut or when
        /// a fade is cut short.
        /// </summary>
        public event Action BGMFadeInAfter;

        private AudioSource bgmSource;
        private readonly List<AudioSource> seSources = new List<AudioSource>();
        /// <summary>
        /// Keyed by the text after the last '/', so 'BGM/title' and 'SE/title' share one entry and
        /// the clip loaded first is returned for both.
        /// </summary>
        private readonly Dictionary<string, AudioClip> clipCache = new Dictionary<string, AudioClip>();
        private float bgmVolume = 1f;
        private float seVolume = 1f;
        private Coroutine bgmFadeCoroutine;

        private AudioSource BgmSource {
            get {
                if (this.bgmSource == null) {
                    this.bgmSource = this.gameObject.AddComponent<AudioSource>();
                }
                return this.bgmSource;
            }
        }

        private AudioClip GetClip(string name) {
            string clipName = name.Substring(name.LastIndexOf('/') + 1);
            AudioClip clip;
            // A cached null, from a path with no clip, is loaded again on each call.
            if (!this.clipCache.TryGetValue(clipName, out clip) || clip == null) {
                clip = Resources.Load<AudioClip>(name);
                this.clipCache[clipName] = clip;
            }
            return clip;
        }

        public void LoadBGM(string path, bool isCache = false) {
            GetClip(path);
        }

        public void PlayBGM(string name, bool isLoop = true, float startTime = 0f) {
            StopBGMFade();
            AudioSource source = BgmSource;
            source.clip = GetClip(name);
            source.loop = isLoop;
            source.volume = this.bgmVolume;
            source.time = startTime;
            source.Play();
        }

        public void StopBGM() {
            StopBGMFade();
            BgmSource.Stop();
        }

        public void PauseBGM() {
            BgmSource.Pause();
        }

        public void RestartBGM() {
            BgmSource.UnPause();
        }

        public bool IsPlayingBGM() {
            return BgmSource.isPlaying;
        }

        /// <summary>
        /// Seconds into the BGM now playing.
        /// </summary>
        public float GetBGMPlayTime() {
            // AudioSource.time keeps its value while paused and goes back to the start when a
            // looping clip repeats.
            return BgmSource.time;
        }

        public void SetVolumeBGM(float volume) {
            this.bgmVolume = volume;
            // A running fade in reads bgmVolume each frame and follows the change; a fade out
            // scales from the volume it started at.
            BgmSource.volume = volume;
        }

        public void SetVolumeSE(float volume) {
            this.seVolume = volume;
            foreach (AudioSource source in this.seSources) {
                source.volume = volume;
            }
        }

        public void PlayBGMFadeOut(float fadeTime = 1f) {
            StopBGMFade();
            this.bgmFadeCoroutine = StartCoroutine(FadeOutIn(null, fadeTime, true, 0f, false));
        }

        /// <summary>
        /// Fades the BGM out, then starts the named one, faded in when isFadeIn. BGMFadeInAfter is
        /// raised once the new BGM plays at full volume.
        /// </summary>
        public void PlayBGMFadeOutIn(string name, float fadeTime, bool isLoop = true, float startTime = 0f, bool isFadeIn = true) {
            StopBGMFade();
            this.bgmFadeCoroutine = StartCoroutine(FadeOutIn(name, fadeTime, isLoop, startTime, isFadeIn));
        }

        private void StopBGMFade() {
            if (this.bgmFadeCoroutine != null) {
                StopCoroutine(this.bgmFadeCoroutine);
                this.bgmFadeCoroutine = null;
            }
        }

        private IEnumerator FadeOutIn(string name, float fadeTime, bool isLoop, float startTime, bool isFadeIn) {
            AudioSource source = BgmSource;
            if (source.isPlaying) {
                float startVolume = source.volume;
                // Linear fade on unscaled time: with fadeTime 2 and a start volume of 0.8, after
                // 0.5 s the volume is 0.8 × 0.75 = 0.6. A fadeTime of 0 or less skips the loop and
                // stops at once.
                for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime) {
                    source.volume = startVolume * (1f - t / fadeTime);
                    yield return null;
                }
                source.Stop();
            }
            // With no name, as from PlayBGMFadeOut, the source is left stopped at the user volume.
            if (name == null) {
                source.volume = this.bgmVolume;
                yield break;
            }
            source.clip = GetClip(name);
            source.loop = isLoop;
            source.time = startTime;
            // Starts silent only when a fade in will raise the volume; otherwise it starts at full
            // volume.
            source.volume = isFadeIn && fadeTime > 0f ? 0f : this.bgmVolume;
            source.Play();
            if (isFadeIn) {
                for (float t = 0f; t < fadeTime; t += Time.unscaledDeltaTime) {
                    source.volume = this.bgmVolume * t / fadeTime;
                    yield return null;
                }
            }
            // Sets the exact target, since the loop ends a frame before t reaches fadeTime.
            source.volume = this.bgmVolume;
            if (BGMFadeInAfter != null) {
                BGMFadeInAfter();
            }
        }

        public void PlaySE(string name, bool isLoop = false) {
            AudioSource source = null;
            // Takes the first idle source; a new one is added only when all are busy, and none is
            // ever removed here.
            foreach (AudioSource s in this.seSources) {
                if (!s.isPlaying) {
                    source = s;
                    break;
                }
            }
            if (source == null) {
                source = this.gameObject.AddComponent<AudioSource>();
                this.seSources.Add(source);
            }
            source.clip = GetClip(name);
            source.loop = isLoop;
            source.volume = this.seVolume;
            source.time = 0f;
            source.Play();
        }

        public void PlaySeDelay(float delay, string name, bool isLoop = false) {
            StartCoroutine(PlaySeAfter(delay, name, isLoop));
        }

        private IEnumerator PlaySeAfter(float delay, string name, bool isLoop) {
            // WaitForSeconds counts scaled time, so unlike the BGM fades this delay follows
            // Time.timeScale.
            yield return new WaitForSeconds(delay);
            PlaySE(name, isLoop);
        }

        /// <summary>
        /// Stops the SE with this name; only the first one found with isStopJustForOne.
        /// </summary>
        public void StopSE(string name, bool isStopJustForOne = false) {
            StopSE(name, isStopJustForOne, false);
        }

        public void StopLoopSE(string name, bool isStopJustForOne = false) {
            StopSE(name, isStopJustForOne, true);
        }

        private void StopSE(string name, bool isStopJustForOne, bool isLoopOnly) {
            foreach (AudioSource source in this.seSources) {
                // Matches clip.name, the asset's own name, so name must be the file name and not a
                // Resources path.
                if (source.isPlaying && source.clip != null && source.clip.name == name && (!isLoopOnly || source.loop)) {
                    source.Stop();
                    if (isStopJustForOne) {
                        return;
                    }
                }
            }
        }
    }
}
