/*
 * Steps through an ordered list of quests, each paired with a level, and tracks the current index
 * and the progress accumulated so far. LoadNextQuest disables the active quest, zeroes progress
 * and enables the next one. Once the index passes the end, ActiveQuest becomes null. Details
 * objects are built from the list entry at a given index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ChooChoo.QuestSystem
{
    [Serializable]
    public class QuestStreak
    {
        [Serializable]
        public class StreakQuest
        {
            public Quest Quest;
            public int Level;
        }

        [SerializeField]
        private List<StreakQuest> quests;

        public int CurrentQuestIndex { get; private set; }
        public int CurrentQuestProgress { get; private set; }

        /// <summary>
        /// Null once the index reaches the list count, which ends the streak.
        /// </summary>
        public Quest ActiveQuest => CurrentQuestIndex < quests.Count ? quests[CurrentQuestIndex].Quest : null;

        /// <summary>
        /// The level comes from the list entry rather than from the Quest, so one Quest can appear
        /// at several levels.
        /// </summary>
        public bool ActiveQuestCompleted => ActiveQuest.IsCompleted(quests[CurrentQuestIndex].Level, CurrentQuestProgress);

        /// <summary>
        /// Enable is skipped when the index is past the end, leaving no active quest.
        /// </summary>
        public void LoadSpecificQuest(int index)
        {
            CurrentQuestIndex = index;
            if (ActiveQuest != null)
            {
                ActiveQuest.Enable();
            }
        }

        public void OverrideCurrentQuestProgress(int progress)
        {
            CurrentQuestProgress = progress;
        }

        public Quest LoadNextQuest()
        {
            ActiveQuest.Disable();
            CurrentQuestProgress = 0;
            LoadSpecificQuest(CurrentQuestIndex + 1);
            return ActiveQuest;
        }

        public void UpdateActiveQuestProgress()
        {
            // Adds to the total rather than replacing it, so each call accumulates the active
            // quest's current session progress.
            CurrentQuestProgress += ActiveQuest.CurrentSessionProgress;
        }

        public QuestDetails GetActiveQuestDetails()
        {
            return ActiveQuest == null ? null : GetDetails(CurrentQuestIndex);
        }

        public QuestDetails GetLastQuestDetails()
        {
            // Always reads the final entry, whatever the current index is.
            return GetDetails(quests.Count - 1);
        }

        private QuestDetails GetDetails(int index)
        {
            StreakQuest streakQuest = quests[index];
            // CurrentQuestProgress is passed even when describing another index, such as the last
            // quest.
            return new QuestDetails(streakQuest.Quest.GetNameForLevel(streakQuest.Level), streakQuest.Quest.GetTargetForLevel(streakQuest.Level),
                CurrentQuestProgress, quests.Count - 1, index, streakQuest.Level);
        }
    }
}
