/*
 * Lets other code switch off this component's whole GameObject on request.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Customizing
{
    public class Deactivable : MonoBehaviour
    {
        public void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
