/*
 * Boots the host for one game, runs the player loop for a fixed span, then logs the elapsed real
 * time.
 */
using System;
using GameGroups;
using UnityEngine;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a member.
            GameGroupGameType game = Enum.Parse<GameGroupGameType>(args.Length > 0 ? args[0] : "Train");

            Scenes.Boot(game);
            PlayerLoop.Run(5f);

            Debug.Log("[Host] " + game + ": " + Time.realtimeSinceStartup.ToString("0.0") + " s simulated");
        }
    }
}
