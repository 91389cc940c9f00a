/*
 * Contract for components that the object pool refreshes each time their object is spawned.
 */
namespace Game.Code.Pool
{
    public interface IPoolObject
    {
        void Refresh();
    }
}
