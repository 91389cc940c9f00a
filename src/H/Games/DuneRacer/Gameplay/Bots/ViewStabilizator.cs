using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    /// <summary>
    /// Preserve right view aspect despite skin and group rotation
    /// </summary>
    public class ViewStabilizator : MonoBehaviour
    {
        private void LateUpdate()
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
