/*
 * A quest progress source that reports the current score from the Score singleton.
 */
using UnityEngine;

namespace ChooChoo.QuestSystem
{
    public class ScoreQuestSubject : MonoBehaviour, IQuestSubject
    {
        public int GetCurrentProgress()
        {
            return Score.Instance.CurrentScore;
        }
    }
}
