/*
 * Connects the button's click to the abstract OnClick on register and disconnects it on remove.
 * Subclasses that override these methods must call the base.
 */
namespace CalsaLio.Strange
{
    public abstract class HButtonMediator<T> : HMediator<T> where T : HButton
    {
        #region Callbacks

        public override void OnRegister()
        {
            View.MyButton.onClick.AddListener(OnClick);
        }

        public override void OnRemove()
        {
            View.MyButton.onClick.RemoveListener(OnClick);
        }

        protected abstract void OnClick();

        #endregion
    }
}
