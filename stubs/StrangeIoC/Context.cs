// Stand-in for StrangeIoC's MVCS context: binders per ContextView, the first context as fallback and owner of the cross-context binder.
using strange.extensions.command.impl;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public Context context { get; set; }

        protected virtual void OnDestroy() => context?.OnRemove();
    }

    public abstract class Context
    {
        private readonly InjectionBinder crossContextBinder;
        private readonly GameObject contextView;

        protected Context(MonoBehaviour view)
        {
            contextView = view.gameObject;
            if (firstContext == null)
            {
                firstContext = this;
                crossContextBinder = new InjectionBinder(null);
            }
            else
            {
                crossContextBinder = firstContext.crossContextBinder;
            }
            // Bindings run straight from the constructor. There is no Start, autoStartup flag or
            // launch step, unlike StrangeIoC's Context.
            addCoreComponents();
            mapBindings();
            postBindings();
        }

        public static Context firstContext { get; private set; }

        public InjectionBinder injectionBinder { get; private set; }
        public SignalCommandBinder commandBinder { get; private set; }
        public MediationBinder mediationBinder { get; private set; }

        protected virtual void addCoreComponents()
        {
            injectionBinder = new InjectionBinder(crossContextBinder);
            commandBinder = new SignalCommandBinder(injectionBinder);
            mediationBinder = new MediationBinder(injectionBinder);
            injectionBinder.Bind<SignalCommandBinder>().ToValue(commandBinder);
            injectionBinder.Bind<MediationBinder>().ToValue(mediationBinder);
        }

        protected abstract void mapBindings();

        protected virtual void postBindings()
        {
            foreach (View view in contextView.GetComponentsInChildren<View>(true))
            {
                if (!view.registeredWithContext)
                {
                    AddView(view);
                }
            }
        }

        internal void AddView(View view)
        {
            view.registeredWithContext = true;
            mediationBinder.Register(view);
        }

        public void OnRemove()
        {
            commandBinder.OnRemove();
            if (firstContext == this)
            {
                firstContext = null;
            }
        }
    }
}
