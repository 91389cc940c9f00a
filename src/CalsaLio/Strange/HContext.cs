/*
 * A StrangeIoC context that binds two signals as singletons. After the bindings are made, it
 * dispatches the map signal, then the post signal, then runs the base postBindings. Commands bound
 * to those signals therefore run in that order, before the base post-binding work.
 */
using strange.extensions.context.impl;
using UnityEngine;

namespace CalsaLio.Strange
{
    public abstract class HContext : Context
    {
        #region Constructor

        protected HContext(MonoBehaviour view) : base(view)
        {
        }

        #endregion


        #region Bindings

        protected override void addCoreComponents()
        {
            // The base core components must exist before the injectionBinder is used.
            base.addCoreComponents();

            injectionBinder.Bind<HMapContextBindingsSignal>().ToSingleton();
            injectionBinder.Bind<HPostContextBindingsSignal>().ToSingleton();
        }

        protected override void postBindings()
        {
            injectionBinder.GetInstance<HMapContextBindingsSignal>().Dispatch();
            injectionBinder.GetInstance<HPostContextBindingsSignal>().Dispatch();

            base.postBindings();
        }

        #endregion
    }
}
