/*
 * Contract to show the loading overlay, optionally at once, or to hide it.
 */
namespace CalsaLio.AsyncLoader
{
    public interface IAsyncLoaderModel
    {
        void TryShow(bool immediately);
        void TryHide();
    }
}
