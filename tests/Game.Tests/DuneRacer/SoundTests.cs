using System.Linq;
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
            Assert.Equal(new[] { "Beep", "Lost", "Beep", "Beep", "Go", "Crash", "Land1", "Engine" }, sounds.Take(8).Select(s => s.clip.name));
            Assert.Equal(1.15f, sounds.Last().pitch, 3);
        }
    }
}
