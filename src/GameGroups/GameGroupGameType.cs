/*
 * Four game kinds, Train fixed at zero and the others following in order.
 */
namespace GameGroups
{
    public enum GameGroupGameType
    {
        Train = 0,
        Highway,
        HillRacer,
        AirTraffic
    }
}
