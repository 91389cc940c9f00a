/*
 * Boots the train game and checks several of its parts: the music playlist, pooled sound effects,
 * the tunnel-exit trigger and the crash effect. Each test reads scene objects after set amounts of
 * PlayerLoop time. The last test boots nothing and calls the two angle helpers directly.
 */
using System.Linq;
using ChooChoo;
using ChooChoo.Audio;
using GameGroups;
using UnityEngine;
using Xunit;

namespace Game.Tests.ChooChoo
{
    public class TrainTests
    {
        /// <summary>
        /// Treats the one looping AudioSource as the music player; Single throws if there is none
        /// or more than one, which fails the test.
        /// </summary>
        private static AudioSource Music()
        {
            return Object.FindObjectsOfType<AudioSource>().Single(s => s.loop);
        }

        [Fact]
        public void MusicFadesInThroughTheMetaPlayerAndTheNextTrackWaitsForTheEndOfTheCurrent()
        {
            Fixture.Boot(GameGroupGameType.Train);
            float start = Music().volume;
            PlayerLoop.Run(0.5f);
            float half = Music().volume;
            PlayerLoop.Run(0.5f);

            Assert.True(start < half && half < 0.6f, start + " " + half);
            Assert.Equal("Gameplay1", Music().clip.name);
            Assert.Equal(0.6f, Music().volume, 3);

            // With a 2 s clip at 1.5 s, 0.5 s of the track is left. After 0.4 s the first track
            // must still play, and by 0.6 s the next must have started, so the requested switch
            // waits for the current track to end.
            Music().clip.length = 2f;
            Music().time = 1.5f;
            AudioController.Instance.SendMessage("PlayNextMusicTrack");
            PlayerLoop.Run(0.4f);
            Assert.Equal("Gameplay1", Music().clip.name);
            PlayerLoop.Run(0.2f);
            Assert.Equal("Gameplay2", Music().clip.name);
        }

        [Fact]
        public void RandomPoolSoundsNeverRepeatTheLastClipAndGetTheirVolumeAndPitch()
        {
            Fixture.Boot(GameGroupGameType.Train);
            string last = null;

            for (int i = 0; i < 12; i++)
            {
                AudioSource source = AudioController.Instance.PlaySound(SoundType.AwardGranted);
                // Comparing with the previous clip name over 12 plays checks that no clip comes
                // twice in a row; last starts as null, so the first play always passes.
                Assert.NotEqual(last, source.clip.name);
                Assert.StartsWith("Award", source.clip.name);
                Assert.Equal(0.8f, source.volume);
                Assert.InRange(source.pitch, 0.9f, 1.1f);
                last = source.clip.name;
            }
        }

        [Fact]
        public void TunnelExitByThePlayerWobblesTheTrainAndTogglesItsParticles()
        {
            Fixture.Boot(GameGroupGameType.Train);
            Collider train = Object.FindObjectOfType<Train>().GetComponent<Collider>();
            GameObject exit = Object.Instantiate(Resources.Load<GameObject>("ChooChoo/Blocks/Tunnel")).transform.Find("ExitTrigger").gameObject;
            int exits = 0;
            // OnTunnelExit is static, so the handler is removed again before the asserts and does
            // not count in later tests.
            UnityEngine.Events.UnityAction count = () => exits++;
            Train.OnTunnelExit += count;

            // The first message carries the exit's own collider and must not count; only the
            // train's collider may raise the event, hence exits equals 1.
            exit.SendMessage("OnTriggerEnter", exit.GetComponent<Collider>());
            exit.SendMessage("OnTriggerEnter", train);
            Train.OnTunnelExit -= count;

            Assert.Equal(1, exits);
            Assert.Equal("train_drive_wobble", train.GetComponentInChildren<Animator>().playedState);
            Assert.False(Fixture.Active(train, "Skin/Smoke"));
        }

        [Fact]
        public void CrashHidesTheTrainAndItsDustDestroysItselfAfterTheDelay()
        {
            Fixture.Boot(GameGroupGameType.Train);
            PrettyDestroy crash = Object.FindObjectOfType<PrettyDestroy>();
            Transform train = crash.transform.Find("Locomotive");
            GameObject dust = crash.transform.Find("Dust").gameObject;
            train.localPosition = new Vector3(1f, 0f, 5f);

            crash.DoIt(true);

            Assert.False(train.gameObject.activeSelf);
            Assert.True(dust.activeSelf);
            // A locomotive at (1, 0, 5) puts the dust at (1, 3, 12), an offset of (0, 3, 7).
            Assert.Equal(new Vector3(1f, 3f, 12f), dust.transform.localPosition);
            PlayerLoop.Run(1.9f);
            // Unity's == reports a destroyed object as null, so the dust must still exist after
            // 1.9 s and be gone by 2.1 s.
            Assert.False(dust == null);
            PlayerLoop.Run(0.2f);
            Assert.True(dust == null);
        }

        [Fact]
        public void AnglesAreSignedBySideFromTheForwardAxis()
        {
            // A point at (1, 0, 1), on the +x side of forward, gives -45 and one at (-1, 0, 1)
            // gives +45; DegreeHelper gives +45 for (-1, 1, 0), in the x-y plane, and both helpers
            // give 0 for equal points.
            Assert.Equal(-45f, AngleHelper.DegreeBetween(Vector3.zero, new Vector3(1f, 0f, 1f)), 3);
            Assert.Equal(45f, AngleHelper.DegreeBetween(Vector3.zero, new Vector3(-1f, 0f, 1f)), 3);
            Assert.Equal(45f, DegreeHelper.DegreeBetween(Vector3.zero, new Vector3(-1f, 1f, 0f)), 3);
            Assert.Equal(0f, AngleHelper.DegreeBetween(Vector3.one, Vector3.one));
            Assert.Equal(0f, DegreeHelper.DegreeBetween(Vector3.one, Vector3.one));
        }
    }
}
