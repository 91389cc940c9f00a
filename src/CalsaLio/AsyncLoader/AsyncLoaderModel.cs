/*
 * Shows or hides the loading overlay by searching loaded objects for its view on every call. When
 * no view exists, both calls do nothing.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace CalsaLio.AsyncLoader
{
    [UsedImplicitly]
    public class AsyncLoaderModel : IAsyncLoaderModel
    {
        public void TryShow(bool immediately)
        {
            AsyncLoaderView view = Object.FindObjectOfType<AsyncLoaderView>();
            if (view != null)
            {
                view.Show(immediately);
            }
        }

        public void TryHide()
        {
            AsyncLoaderView view = Object.FindObjectOfType<AsyncLoaderView>();
            if (view != null)
            {
                view.Hide();
            }
        }
    }
}
