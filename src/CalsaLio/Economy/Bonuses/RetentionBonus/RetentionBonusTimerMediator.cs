/*
 * Keeps the standalone countdown view in step with the retention model. Ticks go straight to the
 * view, and bonus changes show or hide it. Each time the view is enabled, it re-reads the current
 * bonus and the remaining seconds. Removal undoes all three subscriptions.
 */
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusTimerMediator : HMediator<RetentionBonusTimerView>
    {
        [Inject]
        private IRetentionBonusModel retentionModel;

        public override void OnRegister()
        {
            base.OnRegister();
            retentionModel.OnTimerUpdate.AddListener(View.SetBonusSecondsLeft);
            retentionModel.OnChangeBonus.AddListener(OnChangeBonus);
            // The view hides itself at zero, so when it is enabled again it needs a fresh read
            // instead of waiting for the next tick.
            View.OnEnableView += RefreshView;

            RefreshView();
        }

        private void OnChangeBonus(Data.IBonusData bonusData)
        {
            if(bonusData == null)
            {
                View.Hide();
            }
            else
            {
                // Show enables the GameObject, which raises OnEnableView and so runs RefreshView.
                View.Show();
            }
        }

        private void RefreshView()
        {
            var bonusData = retentionModel.GetBonusData();
            if (bonusData == null)
            {
                View.Hide();
            }
            else
            {
                // A value of 0 here makes the view hide itself, since the bonus is already
                // claimable.
                View.SetBonusSecondsLeft(retentionModel.SecondsToCollect);
            }
        }

        public override void OnRemove()
        {
            base.OnRemove();
            retentionModel.OnTimerUpdate.RemoveListener(View.SetBonusSecondsLeft);
            retentionModel.OnChangeBonus.RemoveListener(OnChangeBonus);
            View.OnEnableView -= RefreshView;
        }
    }
}
