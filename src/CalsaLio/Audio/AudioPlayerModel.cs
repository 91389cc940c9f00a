/*
 * Plays sounds from AudioSource components on one hidden host object that survives scene loads.
 * Effects share a growing pool of sources and reuse any idle one. Music has a single looping
 * source kept apart from the pool. Both on/off flags live in player prefs and are applied as mute.
 */
using System.Linq;
using CalsaLio.Audio.API;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.Audio
{
    [UsedImplicitly]
    public class AudioPlayerModel : IAudioPlayerModel
    {
        #region Fields

        private const string SFX_KEY = "CalsaLio.Audio.IsSfxEnabled";
        private const string MUSIC_KEY = "CalsaLio.Audio.IsMusicEnabled";
        private const string SFX_PATH = "Sfx/";

        private GameObject host;
        private AudioSource musicSource;

        #endregion


        #region Properties

        /// <summary>
        /// Created on first use. Unity's null check also recreates it if the host was destroyed.
        /// </summary>
        private GameObject Host
        {
            get
            {
                if (host == null)
                {
                    host = new GameObject(nameof(AudioPlayerModel));
                    Object.DontDestroyOnLoad(host);
                }

                return host;
            }
        }

        public bool IsSfxEnabled
        {
            get => HPlayerPrefs.GetInt(SFX_KEY, 1) == 1;
            set
            {
                HPlayerPrefs.SetInt(SFX_KEY, value ? 1 : 0);

                // Applies to every pooled source, idle or playing, but never to the music source.
                foreach (AudioSource source in Host.GetComponents<AudioSource>().Where(q => q != musicSource))
                {
                    source.mute = !value;
                }
            }
        }

        public bool IsMusicEnabled
        {
            get => HPlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
            set
            {
                HPlayerPrefs.SetInt(MUSIC_KEY, value ? 1 : 0);

                if (musicSource != null)
                {
                    musicSource.mute = !value;
                }
            }
        }

        #endregion


        #region Playing

        public void PlaySfx(SfxType type)
        {
            // The type name picks the clip, so SfxType.Click loads "Sfx/Click".
            PlaySfx(Resources.Load<AudioClip>(SFX_PATH + type));
        }

        public AudioSource PlaySfx(AudioClip clip)
        {
            // Sources are never removed, so the pool grows to the largest number of effects that
            // ever played at once.
            AudioSource source = Host.GetComponents<AudioSource>().FirstOrDefault(q => q != musicSource && !q.isPlaying);
            if (source == null)
            {
                source = Host.AddComponent<AudioSource>();
            }

            source.clip = clip;
            // Volume and pitch are reset because callers get the source back and may have changed
            // them.
            source.volume = 1f;
            source.pitch = 1f;
            source.mute = !IsSfxEnabled;
            source.Play();

            return source;
        }

        public AudioSource PlayMusic(AudioClip clip)
        {
            if (musicSource == null)
            {
                musicSource = Host.AddComponent<AudioSource>();
                musicSource.loop = true;
            }

            musicSource.clip = clip;
            // Music starts at volume 0 and stays silent until the caller raises the volume on the
            // returned source.
            musicSource.volume = 0f;
            musicSource.mute = !IsMusicEnabled;
            musicSource.Play();

            return musicSource;
        }

        #endregion
    }
}
