/*
 * Shows the stored best score on register, then passes each later best-score change straight to
 * the view until the mediator is removed.
 */
using CalsaLio.Strange;

namespace CalsaLio.Score
{
    public class BestScoreMediator : HMediator<BestScoreView>
    {
        #region Fields

        [Inject]
        private IScoreModel score;

        #endregion
        

        #region Callbacks

        public override void OnRegister()
        {
            score.OnBestScoreChange.AddListener(View.SetScore);
            View.SetScore(score.BestScore);
        }

        public override void OnRemove()
        {
            score.OnBestScoreChange.RemoveListener(View.SetScore);
        }

        #endregion
    }
}
