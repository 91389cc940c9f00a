/*
 * Names two orders for an audio pool: Ordered and Random.
 */
namespace ChooChoo.Audio
{
    public enum PoolType
    {
        Ordered,
        Random
    }
}
