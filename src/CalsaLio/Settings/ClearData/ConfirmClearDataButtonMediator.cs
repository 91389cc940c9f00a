/*
 * On click, dispatches ClearDataSignal and then asks the view to disable the button.
 */
using CalsaLio.Strange;

namespace CalsaLio.Settings.ClearData
{
    public class ConfirmClearDataButtonMediator : HButtonMediator<ConfirmClearDataButton>
    {
        #region Fields

        [Inject]
        private ClearDataSignal clearDataSignal;

        #endregion
        

        #region CLear on click

        protected override void OnClick()
        {
            clearDataSignal.Dispatch();
            
            View.DisableButton();
        }

        #endregion
    }
}
