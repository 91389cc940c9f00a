// Stand-in for StrangeIoC's mediation: a View registers with its context, is injected and gets its bound mediators until it is destroyed.
using System;
using System.Collections.Generic;
using strange.extensions.context.impl;
using strange.extensions.injector.impl;
using UnityEngine;

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        internal bool registeredWithContext;
        internal List<Mediator> mediators;

        protected virtual void Awake() => BubbleToContext();

        protected virtual void Start() => BubbleToContext();

        protected virtual void OnDestroy()
        {
            foreach (Mediator mediator in mediators)
            {
                mediator.OnRemove();
                Destroy(mediator);
            }
            mediators = null;
        }

        private void BubbleToContext()
        {
            if (registeredWithContext)
            {
                return;
            }
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                ContextView contextView = t.GetComponent<ContextView>();
                if (contextView != null)
                {
                    contextView.context.AddView(this);
                    return;
                }
            }
            // A view with no ContextView above it falls back to the first context already in Awake
            // here; StrangeIoC's View uses that fallback only on its final try in Start.
            Context.firstContext?.AddView(this);
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }

    public class MediationBinding
    {
        internal readonly List<Type> mediators = new List<Type>();

        public MediationBinding ToMediator<T>() where T : Mediator
        {
            mediators.Add(typeof(T));
            return this;
        }
    }

    public class MediationBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public MediationBinding BindView<T>() where T : View
        {
            if (!bindings.TryGetValue(typeof(T), out MediationBinding binding))
            {
                bindings.Add(typeof(T), binding = new MediationBinding());
            }
            return binding;
        }

        internal void Register(View view)
        {
            injectionBinder.injector.Inject(view, null);
            view.mediators = new List<Mediator>();
            if (!bindings.TryGetValue(view.GetType(), out MediationBinding binding))
            {
                return;
            }
            Dictionary<Type, object> viewTypes = new Dictionary<Type, object>();
            for (Type t = view.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                viewTypes[t] = view;
            }
            foreach (Type type in binding.mediators)
            {
                Mediator mediator = (Mediator)view.gameObject.AddComponent(type);
                view.mediators.Add(mediator);
                injectionBinder.injector.Inject(mediator, viewTypes);
                mediator.OnRegister();
            }
        }
    }
}
