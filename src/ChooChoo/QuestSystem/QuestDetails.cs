/*
 * A data holder for one quest's name, goal and progress, its streak's goal and progress, and its
 * level, with a multi-line text dump in ToString.
 */
namespace ChooChoo.QuestSystem {
    public class QuestDetails
    {
        public QuestDetails(string name, int questGoal, int questProgress, int streakGoal, int streakProgress, int questLevel)
        {
            Name = name;
            QuestGoal = questGoal;
            QuestProgress = questProgress;
            StreakGoal = streakGoal;
            StreakProgress = streakProgress;
            QuestLevel = questLevel;
        }

        public string Name { get; private set; }
        public int QuestGoal { get; private set; }
        /// <summary>
        /// QuestProgress is the only property that can be changed from outside after construction.
        /// </summary>
        public int QuestProgress { get; set; }
        public int StreakGoal { get; private set; }
        public int StreakProgress { get; private set; }
        public int QuestLevel { get; private set; }

        public override string ToString()
        {
            return
                $"Quest name: {Name}\nQuest goal: {QuestGoal}\nQuest progress: {QuestProgress}\nStrike goal: {StreakGoal}\nStrike progress: {StreakProgress}\nQuest level: {QuestLevel}";
        }
    }
}
