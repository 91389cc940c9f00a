/*
 * Holds one configurable sound effect: its type, candidate clips, candidate pitches and volume. It
 * also keeps two cursors that remember the last clip and pitch handed out. SoundPlayer looks
 * entries up by Type and calls GetNextClip and, for normal playback, GetNextPitch. Each call moves
 * a cursor according to the chosen play or pitch order and wraps it around the array. An empty
 * clip array yields null and an empty pitch array yields 1.
 */
using System;
using System.ComponentModel;
using Random = UnityEngine.Random;

namespace H.Games.DuneRacer.Gameplay.Sound
{
    using UnityEngine;

    [Serializable]
    public class SoundData
    {
        [SerializeField] private SoundTypeEnum type;
        [SerializeField] private PlayOrderEnum playOrder;
        [SerializeField] private AudioClip[] clips;
        [SerializeField] private PitchOrderEnum pitchOrder;
        [SerializeField] private float[] pitches;
        [SerializeField] private float volume = 0.5f;

        /// <summary>
        /// Cursors start at -1 so the first ordered or ascending call lands on index 0; Unity does
        /// not serialize them, so they hold only runtime progress.
        /// </summary>
        private int currentClip = -1;
        private int currentPitch = -1;

        public SoundTypeEnum Type => type;
        public float Volume => volume;

        public float[] Pitches
        {
            get { return pitches; }
            set { pitches = value; }
        }

        public AudioClip GetNextClip()
        {
            switch (playOrder)
            {
                case PlayOrderEnum.Ordered:
                    return GetNextOrderedClip();
                case PlayOrderEnum.Random:
                    return GetNextRandomClip();
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        private AudioClip GetNextOrderedClip()
        {
            if (clips.Length == 0)
            {
                return null;
            }

            // With three clips the indices run 0, 1, 2, 0, and so on.
            currentClip++;
            currentClip %= clips.Length;
            return clips[currentClip];
        }

        private AudioClip GetNextRandomClip()
        {
            if (clips.Length == 0)
            {
                return null;
            }

            // Steps forward by 1 to Length-1 and wraps, so with two or more clips the same clip is
            // never picked twice in a row; with a single clip the modulo always gives 0.
            currentClip += Random.Range(1, clips.Length);
            currentClip %= clips.Length;
            return clips[currentClip];
        }

        public float GetNextPitch()
        {
            switch (pitchOrder)
            {
                case PitchOrderEnum.Ascending:
                    return GetNextAscendingPitch();
                case PitchOrderEnum.Descending:
                    return GetNextDescendingPitch();
                case PitchOrderEnum.Random:
                    return GetNextRandomPitch();
                default:
                    throw new InvalidEnumArgumentException();
            }
        }

        private float GetNextAscendingPitch()
        {
            if (pitches.Length == 0)
            {
                return 1f;
            }

            currentPitch++;
            currentPitch %= pitches.Length;
            return pitches[currentPitch];
        }

        private float GetNextDescendingPitch()
        {
            if (pitches.Length == 0)
            {
                return 1f;
            }

            // Starting from -1, the first call wraps to the last entry; with three pitches the
            // sequence is 2, 1, 0, 2, and so on.
            currentPitch--;
            if (currentPitch < 0)
            {
                currentPitch = pitches.Length - 1;
            }

            return pitches[currentPitch];
        }

        private float GetNextRandomPitch()
        {
            if (pitches.Length == 0)
            {
                return 1f;
            }

            // Same skip-and-wrap rule as random clips, so with two or more pitches the same pitch
            // never repeats back to back.
            currentPitch += Random.Range(1, pitches.Length);
            currentPitch %= pitches.Length;
            return pitches[currentPitch];
        }

        /// <summary>
        /// Rewinds the pitch cursor so the next ascending sequence starts at the first entry and
        /// the next descending one at the last.
        /// </summary>
        public void ResetPitch()
        {
            currentPitch = -1;
        }

        /// <summary>
        /// Values are grouped in tens by category; Unity stores enum fields by number, so
        /// renumbering changes which sound existing asset entries refer to.
        /// </summary>
        public enum SoundTypeEnum
        {
            SimpleLanding,
            PerfectLanding,
            CrashLanding,
            TrolleyEngine = 20,
            CurrencyCollected = 30,
            CountDownOne = 40,
            CountDownTwo,
            CountDownThree,
            CountDownGo,
            FinishVictory = 50,
            FinishFailure,
            PositionGained = 60,
            PositionLost,
        }

        private enum PlayOrderEnum
        {
            Ordered,
            Random,
        }

        private enum PitchOrderEnum
        {
            Ascending,
            Descending,
            Random,
        }
    }
}
