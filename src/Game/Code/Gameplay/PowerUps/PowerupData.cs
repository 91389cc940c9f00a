/*
 * Serializable display data for one powerup type: icon, description, button colours and the prefab
 * to spawn.
 */
using System;
using UnityEngine;

namespace Game.Code.Gameplay.PowerUps
{
    [Serializable]
    public class PowerupData
    {
        public PowerupType Type;
        public Sprite Icon;
        public string Descriprion;
        public Color buttonColor;
        public Color outlineColor;
        public GameObject Prefab;
    }
}
