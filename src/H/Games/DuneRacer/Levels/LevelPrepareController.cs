/*
 * Raises OnLevelPrepared a frame after Start and a frame after each OnResultHidden from the finish
 * controller.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    public class LevelPrepareController : MonoBehaviour
    {
        public UnityAction OnLevelPrepared;

        [Header("Dependencies")]
        [SerializeField] private LevelFinishController levelFinishController;

        private void Start()
        {
            StartCoroutine(Prepare());
        }

        private void OnEnable()
        {
            levelFinishController.OnResultHidden += ProcessResultHidden;
        }

        private void OnDisable()
        {
            levelFinishController.OnResultHidden -= ProcessResultHidden;
        }

        private void ProcessResultHidden()
        {
            // Each call starts its own coroutine, so two results hidden in one frame give two
            // events.
            StartCoroutine(Prepare());
        }

        // A frame later: the path of the level is built by then.
        private IEnumerator Prepare()
        {
            // Deactivating the GameObject before this frame passes stops the coroutine, and the
            // event is lost.
            yield return null;
            OnLevelPrepared?.Invoke();
        }
    }
}
