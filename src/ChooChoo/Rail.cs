/*
 * Holds a nested Type enum whose only member is None.
 */
namespace ChooChoo
{
    public class Rail
    {
        public enum Type
        {
            None
        }
    }
}
