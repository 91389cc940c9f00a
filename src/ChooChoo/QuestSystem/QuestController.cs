/*
 * Tracks the player's place in an ordered array of quest streaks and stores it as a QuestStatus
 * through HApi custom saves. When quests are enabled, Awake restores the saved streak index, quest
 * index and progress. It marks quests inactive when too few games have been played, then either
 * drops the streak when everything is complete or moves past a quest that is already completed.
 * LoadNextQuest moves through quests and then streaks, leaving no streak after the last one.
 * FinalizeQuestSession runs at session end; it updates and saves progress, raises OnQuestChanged
 * for a completed quest, then raises OnSummaryShown.
 */
using CalsaLio.API;
using UnityEngine;
using UnityEngine.Events;

namespace ChooChoo.QuestSystem
{
    public class QuestController : MonoBehaviour
    {
        /// <summary>
        /// Both events start as no-op delegates, so invoking them with no subscribers does not
        /// throw.
        /// </summary>
        public static UnityAction OnQuestChanged =
            new UnityAction(() => { });

        public static UnityAction OnSummaryShown =
            new UnityAction(() => { });

        [SerializeField]
        private bool EnableQuests = false;

        [SerializeField]
        private QuestStreak[] QuestStreaks;

        private QuestStreak currentStreak;
        
        [SerializeField]
        private int SessionsToStart = 1;

        private int currentStreakIndex;

        public QuestStatus QuestStatus { get; private set; }
        public QuestDetails PreviousQuestDetails { get; private set; }
        public bool QuestsActivated { get; private set; }
        /// <summary>
        /// Each set writes the whole QuestStatus to the save immediately; QuestStatus is assigned
        /// only in Awake when EnableQuests is on.
        /// </summary>
        public bool QuestTransitionShown
        {
            get { return QuestStatus.TransitionShown; }
            set
            {
                QuestStatus.TransitionShown = value;
                HApi.Gameplay.SetCustomSave(QuestStatus);
            }
        }

        public bool AwardTaken
        {
            get
            {
                // With no status, which happens when quests are disabled, the award reads as
                // already taken.
                if (QuestStatus == null)
                {
                    return true;
                }

                return QuestStatus.AwardTaken;
            }
            set
            {
                QuestStatus.AwardTaken = value;
                HApi.Gameplay.SetCustomSave(QuestStatus);
            }
        }

        private void Awake()
        {
            // QuestsActivated starts true, and only the sessions check below sets it false;
            // disabling quests leaves it true.
            QuestsActivated = true;

            if(!EnableQuests)
            {
                enabled = false;
                return;
            }

            try
            {
                // With SessionsToStart 1 and no games played, quests are inactive; if the query
                // throws, the catch leaves them active.
                if(HApi.Utils.GetGamesPlayedCount() < SessionsToStart)
                {
                    Debug.Log("Too few sessions, quests not activated");
                    QuestsActivated = false;
                }
            }
            catch
            {
            }

            try
            {
                QuestStatus = HApi.Gameplay.GetCustomSave<QuestStatus>();
            }
            catch
            {
                // A failed load starts from a fresh status instead of aborting Awake.
                QuestStatus = new QuestStatus();
            }

            currentStreakIndex = QuestStatus.QuestStreakIndex;
            // The saved streak index indexes QuestStreaks directly, and the saved quest index and
            // progress are then restored into that streak.
            currentStreak = QuestStreaks[currentStreakIndex];
            currentStreak.LoadSpecificQuest(QuestStatus.QuestIndex);
            currentStreak.OverrideCurrentQuestProgress(QuestStatus.QuestProgress);

            var currentQuestDetails = currentStreak.GetActiveQuestDetails();

            // Everything is complete when the streak has no active quest or the status reports all
            // quests done for the last streak index and this quest's goals; a null streak then
            // means no quests.
            if (currentQuestDetails == null || QuestStatus.AllQuestsCompleted(QuestStreaks.Length - 1, currentQuestDetails.StreakGoal, currentQuestDetails.QuestGoal))
            {
                currentStreak = null;
                Debug.Log("ALL QUESTS COMPLETED");
            }
            else if (currentStreak.ActiveQuestCompleted)
            {
                // A quest restored already completed is recorded as the previous quest and
                // skipped, so the session starts on the next one.
                PreviousQuestDetails = currentStreak.GetActiveQuestDetails();
                LoadNextQuest();
            }
        }

        /// <summary>
        /// Returns currently active, incompleted quest 
        /// </summary>
        public Quest ActiveQuest()
        {
            if (currentStreak == null)
            {
                return null;
            }

            return currentStreak.ActiveQuest;
        }

        /// <summary>
        /// Loads next quest from current streak. If no quests left in current streak, loads next one.
        /// </summary>
        public void LoadNextQuest()
        {
            PreviousQuestDetails = currentStreak.GetActiveQuestDetails();
            var currentQuest = currentStreak.LoadNextQuest();

            //if new quest is not present, try to get new streak
            if (currentQuest == null)
            {
                // After the last streak this becomes null, and ActiveQuest, QuestsAvailable and
                // FinalizeQuestSession then report no quests.
                currentStreak = LoadNextQuestStreak();
            }
        }

        /// <summary>
        /// Loads next streak. If there are no more streaks, return null.
        /// </summary>
        /// <returns>Next streak, null if no more streaks can be loaded</returns>
        private QuestStreak LoadNextQuestStreak()
        {
            // The index is incremented even past the end; with 3 streaks, a call at index 2 makes
            // it 3 and returns null.
            currentStreakIndex += 1;
            if (currentStreakIndex >= QuestStreaks.Length)
            {
                return null;
            }

            return QuestStreaks[currentStreakIndex];
        }

        public QuestDetails GetCurrentQuestSessionSummary()
        {
            return currentStreak.GetActiveQuestDetails();
        }

        /// <summary>
        /// Updates SaveFile and calls event only if quest is finished. 
        /// </summary>
        /// <returns>Returns finished quest details, even if it is not yet finished/completed.</returns>
        public QuestDetails FinalizeQuestSession()
        {
            if (currentStreak == null)
            {
                return null;
            }
            currentStreak.UpdateActiveQuestProgress();
            // While quests are inactive, progress is saved as 0, so sessions before
            // SessionsToStart do not accumulate progress.
            QuestStatus.QuestProgress = QuestsActivated ? currentStreak.CurrentQuestProgress : 0;
            QuestStatus.QuestIndex = currentStreak.CurrentQuestIndex;
            QuestStatus.QuestStreakIndex = currentStreakIndex;
            // Both flags are cleared each session, so the transition and the award prompt are
            // pending again after every session.
            QuestStatus.TransitionShown = false;
            QuestStatus.AwardTaken = false;

            //save quest progress details to be shown on summary screen
            var details = currentStreak.GetActiveQuestDetails();

            if (currentStreak.ActiveQuestCompleted)
            {
                OnQuestChanged();
            }

            OnSummaryShown();
            HApi.Gameplay.SetCustomSave(QuestStatus);

            return details;
        }

        public bool QuestsAvailable()
        {
            return currentStreak != null;
        }

        public QuestDetails LastStreakLastQuestDetails()
        {
            // This always reads the last streak, whatever streak is current.
            return QuestStreaks[QuestStreaks.Length - 1].GetLastQuestDetails();
        }
    }
}
