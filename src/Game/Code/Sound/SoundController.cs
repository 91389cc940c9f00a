/*
 * Plays a sound effect through HApi's gameplay API. The clip for a SoundType is looked up in a
 * list filled in the Inspector, and the first matching entry wins.
 */
using System;
using System.Collections.Generic;
using CalsaLio.API;
using Game.Code.Utilities;
using UnityEngine;

namespace Game.Code.Sound
{
    public class SoundController : ProtectTheCarSingleton<SoundController>
    {
        [SerializeField]
        private List<SoundClip> sounds = new List<SoundClip>();

        public void PlaySound(SoundType type)
        {
            HApi.Gameplay.PlaySfx(sounds.Find(x => x.Type == type).Clip);
        }

        [Serializable]
        private class SoundClip
        {
            public SoundType Type;
            public AudioClip Clip;
        }
    }
}
