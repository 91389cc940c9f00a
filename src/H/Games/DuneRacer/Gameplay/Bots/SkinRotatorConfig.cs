/*
 * Asset holding the skin spin rate per unit of body speed.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    [CreateAssetMenu(menuName = "Dorrania/Gameplay/Bots/Skin Rotator Config")]
    public class SkinRotatorConfig : ScriptableObject
    {
        public float RotationVelocity;
    }
}
