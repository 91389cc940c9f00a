/*
 * A base mediator whose view, of type T, is injected as View.
 */
using strange.extensions.mediation.impl;

namespace CalsaLio.Strange
{
    public abstract class HMediator<T> : Mediator
    {
        #region Properties

        [Inject]
        public T View { get; set; }

        #endregion
    }
}
