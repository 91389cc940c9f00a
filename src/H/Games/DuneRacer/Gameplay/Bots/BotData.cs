/*
 * Serializable bundle of a bot's color, flag sprite and name.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    [Serializable]
    public class BotData
    {
        public Color Color;
        public Sprite Flag;
        public string Name;
    }
}
