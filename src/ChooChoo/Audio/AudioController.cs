/*
 * Runs one persistent audio singleton that streams gameplay music through HApi.Gameplay and plays
 * one-shot effects looked up by SoundType. Awake keeps the first instance, builds a ListLooper
 * over the gameplay clips, takes the first clip and fades it in. PlayNextMusicTrack advances the
 * clip and lets a coroutine wait out the current track before PlayMusic replaces musicSource.
 * AudioData holds the shared volume, pitch and fade settings; MusicData adds a clip list, and
 * SoundData adds clips, a type key and a pool type that picks the next clip in order or at random.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using CalsaLio.API;
using UnityEngine;

namespace ChooChoo.Audio {
    public class AudioController : MonoBehaviour {
        /// <summary>
        /// Set by the first Awake; every later instance destroys itself.
        /// </summary>
        public static AudioController Instance;

        private AudioClip currentMusicClip;

        [Header ("Gameplay Music Settings")] [SerializeField]
        private MusicData gameplayMusicData;

        private bool isWaitingForNextClip;

        [Header ("Menu Music Settings")] [SerializeField]
        private MusicData menuMusicData;

        private ListLooper<AudioClip> musicFeed;

        /// <summary>
        /// Reassigned by every PlayMusic call, and first set when Awake reaches FadeInMusic.
        /// </summary>
        private AudioSource musicSource;

        [Header ("Events Audio Clips")] [SerializeField]
        private List<SoundData> sounds;

        private void Awake () {
            if (Instance == null) {
                Instance = this;
            } else {
                Destroy (gameObject);
                // Returning stops a duplicate from building its own feed and starting a second
                // track before it is destroyed.
                return;
            }

            DontDestroyOnLoad (gameObject);

            musicFeed = new ListLooper<AudioClip>
                (gameplayMusicData.Clips, ListLooper<AudioClip>.LoopType.OneWayForward);
            // Must be taken before FadeInMusic, which plays currentMusicClip.
            currentMusicClip = musicFeed.Next ();
            FadeInMusic ();
        }

        private void Start () {
        }

        private void PlayNextMusicTrack () {
            currentMusicClip = musicFeed.Next ();

            // The clip is advanced even while a wait is pending, so a second call moves the queued
            // clip on again rather than starting another wait.
            if (isWaitingForNextClip) return;
            StartCoroutine (WaitForEndOfTrackAndPlayNext ());
        }

        private IEnumerator WaitForEndOfTrackAndPlayNext () {
            isWaitingForNextClip = true;
            // Waits the remaining playback time in scaled time; for example, a 120 s clip at 90 s
            // waits 30 s.
            yield return new WaitForSeconds (musicSource.clip.length - musicSource.time);
            PlayMusic (gameplayMusicData);
            // Cleared only after the new track starts, so the next PlayNextMusicTrack can schedule
            // again.
            isWaitingForNextClip = false;
        }

        private void PlayMusic (MusicData musicData) {
            musicSource = HApi.Gameplay.PlayMusic (currentMusicClip);
            musicSource.volume = musicData.Volume;
            musicSource.pitch = musicData.DefaultPitch;
        }

        private void FadeOutMusic () {
            FadeOut (gameplayMusicData, musicSource);
        }

        private void FadeOut (MusicData musicData, AudioSource source) {
            // SetUpdate(true) runs the fade on unscaled time, so it finishes even when timeScale
            // is 0, then pauses the source.
            source.DOFade (0, musicData.FadeTime).OnComplete (source.Pause).SetUpdate (true);
        }

        private void FadeInMusic () {
            // Only the first call starts playback through HApi; later calls fade the existing
            // source back in.
            if (musicSource == null) musicSource = HApi.Gameplay.PlayMusic (currentMusicClip);
            FadeIn (gameplayMusicData, musicSource);
        }

        private void FadeIn (MusicData musicData, AudioSource source) {
            // OnStart calls Play so that a paused source resumes as the volume ramps to
            // musicData.Volume.
            source.DOFade (musicData.Volume, musicData.FadeTime).OnStart (source.Play).SetUpdate (true);
        }

        public void PlaySoundWithDelay (SoundType type, float delay) {
            // The final true makes the delay ignore timeScale.
            DOVirtual.DelayedCall (delay, () => { PlaySound (type); }, true);
        }

        public AudioSource GetEmptyAudioSource () {
            return HApi.Gameplay.PlaySfx (null);
        }

        public AudioSource PlaySound (SoundType type) {
            // The first entry with a matching type wins; an unlisted type returns null, so callers
            // must check.
            var sound = sounds.Find (x => x.Type == type);
            if (sound == null) return null;

            var audioSource = HApi.Gameplay.PlaySfx (sound.GetNextClip ());
            audioSource.volume = sound.Volume;
            // Volume is fixed, while pitch is re-randomized on every play.
            audioSource.pitch = sound.RandomizedPitch;
            return audioSource;
        }
    }

    [System.Serializable]
    public class AudioData {
        [SerializeField] private float defaultPitch = 1;
        [SerializeField] private float fadeTime = 0.5f;
        [Header ("SFX Properties")] [SerializeField]
        private float volume = 0.5f;

        [SerializeField] private float pitchRandomizationValue;

        public float Volume => volume;

        public float RandomizedPitch {
            // With defaultPitch 1 and pitchRandomizationValue 0.1, this yields a value between 0.9
            // and 1.1.
            get { return defaultPitch + Random.Range (-pitchRandomizationValue, pitchRandomizationValue); }
        }

        public float DefaultPitch => defaultPitch;

        public float FadeTime => fadeTime;
    }

    [System.Serializable]
    public class MusicData : AudioData {
        [Header ("Music Clip")] [SerializeField]
        private List<AudioClip> clips;

        public List<AudioClip> Clips => clips;
    }

    [System.Serializable]
    public class SoundData : AudioData {
        [SerializeField]
        private List<AudioClip> clips;

        [SerializeField] private PoolType poolType;
        /// <summary>
        /// Starts at -1 so the first ordered call lands on index 0.
        /// </summary>
        private int currentClipIndex = -1;
        [Header ("SFX Clips")] [SerializeField] private SoundType type;

        public SoundType Type => type;

        public PoolType PoolType => poolType;

        public AudioClip GetNextClip () {
            switch (PoolType) {
                case PoolType.Ordered:
                    return GetNextOrderedClip ();
                case PoolType.Random:
                    return GetNextRandomClip ();
                // Any other pool type falls back to random picking.
                default:
                    return GetNextRandomClip ();
            }
        }

        private AudioClip GetNextRandomClip () {
            if (clips.Count <= 0) return null;
            // The integer max is exclusive, so the step is 1 to Count-1; with two or more clips,
            // the same clip never plays twice in a row. For example, with Count 3 at index 0, it
            // moves to index 1 or 2.
            currentClipIndex += Random.Range (1, clips.Count);
            currentClipIndex %= clips.Count;
            return clips[currentClipIndex];
        }

        private AudioClip GetNextOrderedClip () {
            if (clips.Count <= 0) return null;
            // Goes -1→0→1… and wraps to 0 after the last clip.
            currentClipIndex++;
            currentClipIndex %= clips.Count;
            return clips[currentClipIndex];
        }
    }
}
