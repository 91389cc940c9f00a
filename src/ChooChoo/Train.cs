/*
 * A static tunnel-exit event, empty by default so it can be invoked with no subscribers.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ChooChoo
{
    public class Train : MonoBehaviour
    {
        public static UnityAction OnTunnelExit = () => { };
    }
}
