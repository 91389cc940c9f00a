/*
 * Contract for persisted sound toggles and for playing effects, by type or clip, and music.
 */
using UnityEngine;

namespace CalsaLio.Audio.API
{
    public interface IAudioPlayerModel
    {
        bool IsSfxEnabled { get; set; }
        bool IsMusicEnabled { get; set; }
        void PlaySfx(SfxType type);
        AudioSource PlaySfx(AudioClip clip);
        AudioSource PlayMusic(AudioClip clip);
    }
}
