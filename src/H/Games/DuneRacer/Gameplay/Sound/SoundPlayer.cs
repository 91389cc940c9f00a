/*
 * Shared asset that plays sound effects by type. It finds the first SoundData whose Type matches
 * and takes its next clip, which it passes to HApi.Gameplay.PlaySfx. It then sets pitch and volume
 * on the object that call returns. Both public methods can defer the whole lookup and playback
 * through a DOTween delayed call.
 */
using System.Collections.Generic;
using DG.Tweening;
using H.Games.DuneRacer.Inputs;
using CalsaLio.API;
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Sound
{
    [CreateAssetMenu(menuName = "Dorrania/Sound/Sound Player", fileName = "Sound Player")]
    public class SoundPlayer : ScriptableObject
    {
        [SerializeField] private List<SoundData> sounds;

        public void PlaySound(SoundData.SoundTypeEnum type, bool resetPitch = false, float delay = 0f)
        {
            if (delay > 0f)
            {
                // The lookup runs when the delay ends, so it uses the sounds list as it is at that
                // moment.
                DOVirtual.DelayedCall(delay, () => { TryPlaySound(type, resetPitch); });
            }
            else
            {
                TryPlaySound(type, resetPitch);
            }
        }

        private void TryPlaySound(SoundData.SoundTypeEnum type, bool resetPitch = false)
        {
            // Only the first entry with this type is used; a type with no entry plays nothing and
            // raises no error.
            var data = sounds.Find(x => x.Type == type);
            if (data != null)
            {
                if (resetPitch)
                {
                    data.ResetPitch();
                }

                // The clip is taken before the pitch, so both cursors of the entry advance once
                // per play.
                var sfx = HApi.Gameplay.PlaySfx(data.GetNextClip());
                sfx.pitch = data.GetNextPitch();
                sfx.volume = data.Volume;
            }
        }

        public void PlayPitchedSound(SoundData.SoundTypeEnum type, float pitch, float delay = 0f)
        {
            if (delay > 0f)
            {
                DOVirtual.DelayedCall(delay, () => { TryPlayPitchedSound(type, pitch); });
            }
            else
            {
                TryPlayPitchedSound(type, pitch);
            }
        }

        private void TryPlayPitchedSound(SoundData.SoundTypeEnum type, float pitch)
        {
            var data = sounds.Find(x => x.Type == type);
            if (data != null)
            {
                var sfx = HApi.Gameplay.PlaySfx(data.GetNextClip());
                sfx.pitch = pitch;
                sfx.volume = data.Volume;
            }
        }
    }
}
