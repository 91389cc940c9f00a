/*
 * On click, asks the window model to hide the enclosing window, with destroy left at its interface
 * default of true.
 */
using CalsaLio.Strange;

namespace CalsaLio.Windows
{
    public class CloseWindowButtonMediator : HButtonMediator<CloseWindowButton>
    {
        [Inject]
        private IWindowModel windowModel;

        protected override void OnClick()
        {
            windowModel.Hide(View.Window);
        }
    }
}
