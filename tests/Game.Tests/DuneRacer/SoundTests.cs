/*
 * Checks the order of the race's sounds through a start, a deadly landing and driving. Also checks
 * that random landing sounds never repeat their clip or pitch back to back.
 */
using System.Linq;
using H.Games.DuneRacer.Gameplay.Sound;
using UnityEngine;
using Xunit;

namespace Game.Tests.DuneRacer
{
    public class SoundTests
    {
        [Fact]
        public void RaceEventsPlayTheirSoundsAndTheEnginePitchFollowsTheSpeed()
        {
            Race.Boot();
            PlayerLoop.Run(2.5f);
            Race.Cross("StartActivator");
            Race.Jump();
            Race.Land(new Vector2(0f, -20f));
            Race.Player.SendMessage("OnTriggerEnter2D", Race.GroundCollider);
            Race.Player.velocity = new Vector2(7.5f, 0f);
            PlayerLoop.Run(0.3f);

            AudioSource[] sounds = Race.Sounds.Where(s => s.clip != null).ToArray();
            // Only sources with a clip count; the first six must come in this order and the
            // landing clip before the engine, and the last source's pitch at speed 7.5 must be
            // 1.15.
            Assert.Equal(new[] { "Beep", "Lost", "Beep", "Beep", "Go", "Crash" }, sounds.Take(6).Select(s => s.clip.name));
            Assert.Contains(sounds[6].clip.name, new[] { "Land1", "Land2" });
            Assert.Equal("Engine", sounds[7].clip.name);
            Assert.Equal(1.15f, sounds.Last().pitch, 3);
        }

        [Fact]
        public void RandomLandingSoundsStepToAnyOtherClipAndPitch()
        {
            Race.Boot();
            int before = Race.Sounds.Length;
            SoundPlayer player = Resources.Load<SoundPlayer>("DuneRacer/Configs/SoundPlayer");
            for (int i = 0; i < 30; i++)
            {
                player.PlaySound(SoundData.SoundTypeEnum.SimpleLanding);
            }

            AudioSource[] played = Race.Sounds.Skip(before).ToArray();
            // The fifth character of the clip name minus '1' gives each clip an index, and each
            // pitch is indexed in 0.9, 1, 1.1. The steps between neighbours mod 3 must be exactly
            // 1 and 2, never 0; for example, 0 then 2 gives (2 - 0 + 3) % 3 = 2.
            int[] clips = played.Select(s => s.clip.name[4] - '1').ToArray();
            int[] pitches = played.Select(s => System.Array.IndexOf(new[] { 0.9f, 1f, 1.1f }, s.pitch)).ToArray();
            Assert.Equal(new[] { 1, 2 }, clips.Skip(1).Select((c, i) => (c - clips[i] + 3) % 3).Distinct().OrderBy(x => x));
            Assert.Equal(new[] { 1, 2 }, pitches.Skip(1).Select((p, i) => (p - pitches[i] + 3) % 3).Distinct().OrderBy(x => x));
        }
    }
}
