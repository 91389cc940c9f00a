/*
 * Binds the loader model interface to one shared AsyncLoaderModel instance that other contexts can
 * inject too.
 */
using CalsaLio.Strange;

namespace CalsaLio.AsyncLoader.Commands
{
    public class BindAsyncLoaderCommand : HBindCommand
    {
        public override void Execute()
        {
            injectionBinder.
                Bind<IAsyncLoaderModel>().
                To<AsyncLoaderModel>().
                ToSingleton().
                CrossContext();
        }
    }
}
