/*
 * A quest that reads its progress from an IQuestSubject component on the same object and keeps one
 * target per level in Levels. Session progress is the subject's total minus a baseline that
 * ResetFauxProgress captures at each game start and whenever the quest is enabled. Names come from
 * questName with "#" replaced by the level's target.
 */
using UnityEngine;

namespace ChooChoo.QuestSystem
{
    public class Quest : MonoBehaviour
    {
        public int[] Levels;

        /// <summary>
        /// Progress delta between start of the quest and session.
        /// </summary>
        private int progressDelta;

        private IQuestSubject questSubject;
        /// <summary>
        /// If the subject reports 47 and the baseline taken at game start was 40, the session
        /// progress is 7.
        /// </summary>
        public int CurrentSessionProgress => questSubject.GetCurrentProgress() - progressDelta;

        private bool questActive;

        [SerializeField]
        private string questName;

        private void Awake()
        {
            Disable();
        }

        private void Start()
        {
            questSubject = gameObject.GetComponent<IQuestSubject>();

            if (questSubject == null)
            {
                Debug.Log("No IQuestable component found on gameObject " + gameObject.name);
                enabled = false;
                return;
            }

            // Taking a new baseline at each game start makes session progress count from zero
            // every game.
            GameController.Instance.OnGameStart += ResetFauxProgress;
        }
        
        public string GetNameForLevel(int level)
        {
            // Asking for a level past the last target yields an empty name.
            if (level >= Levels.Length)
            {
                Debug.Log("GetNameForLevel: level index too high");
                return string.Empty;
            }
            return questName.Replace("#", Levels[level].ToString());
        }

        /// <summary>
        /// Check if current progress is higher that required for current level
        /// </summary>
        public bool IsCompleted(int level, int progress)
        {
            // With Levels {5, 10}, level 1 is completed once progress reaches 10.
            return progress >= Levels[level];
        }

        public int GetTargetForLevel(int level)
        {
            return Levels[level];
        }

        public void ResetFauxProgress()
        {
            if (questSubject == null)
            {
                // Enable can run before Start has cached the subject, so it is looked up here when
                // still missing.
                questSubject = gameObject.GetComponent<IQuestSubject>();
            }

            progressDelta = questSubject.GetCurrentProgress();
        }

        public void Enable()
        {
            questActive = true;
            ResetFauxProgress();
        }

        public void Disable()
        {
            questActive = false;
        }
    }
}
