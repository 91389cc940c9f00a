/*
 * Contract for anything that reports its current progress toward a quest as an integer.
 */
namespace ChooChoo.QuestSystem
{
    public interface IQuestSubject
    {
        int GetCurrentProgress();
    }
}
