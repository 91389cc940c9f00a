/*
 * A base for binding commands. It injects the injection, mediation and signal-command binders for
 * subclasses to use.
 */
using strange.extensions.command.impl;
using strange.extensions.injector.api;
using strange.extensions.mediation.impl;

namespace CalsaLio.Strange
{
    public abstract class HBindCommand : HCommand
    {
        #region Fields

        [Inject]
        protected IInjectionBinder injectionBinder;

        [Inject]
        protected MediationBinder mediationBinder;

        [Inject]
        protected SignalCommandBinder commandBinder;

        #endregion
    }
}
