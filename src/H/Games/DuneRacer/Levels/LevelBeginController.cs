/*
 * Places a level-start trigger on the track and reports when it fires. When the line initializer
 * reports a segment, the activator is moved a quarter of the segment's horizontal span back from
 * its end. Start makes this object the activator's target, and Activate raises OnLevelStarted,
 * which SoundController answers with the Go sound.
 */
using H.Games.DuneRacer.Paths.Activables;
using H.Games.DuneRacer.Paths.Activators;
using H.Games.DuneRacer.Paths.Parts.Initializers;
using H.Games.DuneRacer.Paths.Segments;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    public class LevelBeginController : MonoBehaviour, IActivable
    {
        public UnityAction OnLevelStarted;

        [SerializeField] private LineInitializerWrapper lineInitializerWrapper;
        [SerializeField] private Activator activator;

        private void Start()
        {
            activator.Target = this;
        }

        private void OnEnable()
        {
            lineInitializerWrapper.Item.OnInitialized += ProcessLineInitialized;
        }

        private void OnDisable()
        {
            if (lineInitializerWrapper != null)
            {
                lineInitializerWrapper.Item.OnInitialized -= ProcessLineInitialized;
            }
        }

        private void ProcessLineInitialized(Segment line)
        {
            var width = line.End.x - line.Start.x;
            // Example: with Start.x 0 and End.x 100 the activator lands at x 75 with End's y, and
            // Vector3.forward moves it one unit along z.
            activator.transform.position = line.End + Vector3.left * 0.25f * width + Vector3.forward;
        }

        public void Init()
        {
        }

        #region IActivatable

        public void Activate()
        {
            OnLevelStarted?.Invoke();
        }

        #endregion
    }
}
