/*
 * ScriptableObject holding the presentation entries for every powerup, returned as the same list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Gameplay.PowerUps
{
    [CreateAssetMenu(fileName = "PowerupAsset", menuName = "ProtectTheCar/PowerUps")]
    public class PowerupAsset : ScriptableObject
    {
        [SerializeField]
        private List<PowerupData> powerupList;

        public List<PowerupData> PowerupList => powerupList;
    }
}
