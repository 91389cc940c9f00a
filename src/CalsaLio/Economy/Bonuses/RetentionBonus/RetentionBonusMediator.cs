/*
 * Binds RetentionBonusButton to the injected retention model. On registration it subscribes the
 * view to timer ticks and bonus changes, then builds the view once from the current bonus. A click
 * asks the model to collect, and removal unsubscribes the same two handlers.
 */
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Strange;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    public class RetentionBonusMediator : HButtonMediator<RetentionBonusButton>
    {
        [Inject]
        private IEconomyModel economy;

        [Inject]
        private IRetentionBonusModel retentionModel;

        public override void OnRegister()
        {
            base.OnRegister();
            retentionModel.OnTimerUpdate.AddListener(View.SetSecondsToCollect);
            retentionModel.OnChangeBonus.AddListener(InitializeView);

            var bonusData = retentionModel.GetBonusData();
            InitializeView(bonusData);
        }

        private void InitializeView(Data.IBonusData bonusData)
        {
            // A null bonus means nothing is left to give, so the button is hidden instead of being
            // built.
            if (bonusData == null)
            {
                View.Hide(false);
            }
            else
            {
                var sprite = bonusData.GetIcon(economy);
                var amount = bonusData.Amount;
                // Seconds are read from the model's persisted claim time, so a view registered
                // later resumes the countdown where it stands.
                var seconds = retentionModel.SecondsToCollect;
                View.BuildView(sprite, seconds, amount);
            }
        }

        protected override void OnClick()
        {
            retentionModel.CollectItem();
        }

        public override void OnRemove()
        {
            base.OnRemove();
            retentionModel.OnTimerUpdate.RemoveListener(View.SetSecondsToCollect);
            retentionModel.OnChangeBonus.RemoveListener(InitializeView);
        }
    }
}
