/*
 * Serializable quest position and progress, with flags for the transition and the award.
 * Completion requires the last streak, the goal index and progress at or above the quest goal.
 */
using System;

namespace ChooChoo.QuestSystem
{
    [Serializable]
    public class QuestStatus
    {
        public int QuestStreakIndex;
        public int QuestIndex;
        public int QuestProgress;
        public bool TransitionShown;
        public bool AwardTaken;

        public bool AllQuestsCompleted(int lastStreakIndex, int streakGoal, int questGoal)
        {
            return QuestStreakIndex == lastStreakIndex && QuestIndex == streakGoal && QuestProgress >= questGoal;
        }
    }
}
