/*
 * On each level preparation, shows count down to 1, one interval apart, raising OnCountedDown with
 * each number, then clears the text.
 */
using System.Collections;
using H.Games.DuneRacer.Levels;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace H.Games.DuneRacer.Output
{
    public class CountDownDisplay : MonoBehaviour
    {
        public UnityAction<int> OnCountedDown;

        [Header("Settings")]
        [SerializeField] private int count = 3;
        [SerializeField] private float interval = 1f;

        [Header("Dependencies")]
        [SerializeField] private Text text;
        [SerializeField] private LevelPrepareController levelPrepareController;

        private void OnEnable()
        {
            levelPrepareController.OnLevelPrepared += ProcessLevelPrepared;
        }

        private void OnDisable()
        {
            levelPrepareController.OnLevelPrepared -= ProcessLevelPrepared;
        }

        private void ProcessLevelPrepared()
        {
            // Stops a countdown still running, so a new preparation restarts from count instead of
            // two loops writing the text.
            StopAllCoroutines();
            StartCoroutine(CountDown());
        }

        private IEnumerator CountDown()
        {
            for (int i = count; i > 0; i--)
            {
                text.text = i.ToString();
                OnCountedDown?.Invoke(i);
                // WaitForSeconds follows the time scale; with the defaults, the text clears 3
                // seconds after preparation.
                yield return new WaitForSeconds(interval);
            }
            text.text = string.Empty;
        }
    }
}
