/*
 * Creates the context of type T in Awake. T needs a public constructor that takes this view.
 */
using System;
using strange.extensions.context.impl;

namespace CalsaLio.Strange
{
    public class HContextView<T> : ContextView where T : HContext
    {
        #region Unity lifecycle

        protected virtual void Awake()
        {
            context = (T)Activator.CreateInstance(typeof(T), new object[] { this });
        }

        #endregion
    }
}
