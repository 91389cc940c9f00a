/*
 * Serializable numbers for one powerup type: price, duration and a bonus value.
 */
using System;
using UnityEngine;

namespace Game.Code.Gameplay.PowerUps
{
    [Serializable]
    public class PowerupConfig
    {
        public PowerupType Type;
        public int Price;
        public float Duration;
        public float Bonus;
    }
}
