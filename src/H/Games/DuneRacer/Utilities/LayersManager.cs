/*
 * Layer indices looked up by name once, when the class is first used. LayerMask.NameToLayer yields
 * -1 for any name missing from the project's layer settings.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Utilities
{
    public static class LayersManager
    {
        public static readonly int Default = LayerMask.NameToLayer("Default");
        public static readonly int Path = LayerMask.NameToLayer("Path");
        public static readonly int PathBefore = LayerMask.NameToLayer("PathBefore");
        public static readonly int PathBehind = LayerMask.NameToLayer("PathBehind");
        public static readonly int Destroyed = LayerMask.NameToLayer("Destroyed");
		public static readonly int WithinLoop = LayerMask.NameToLayer("WithinLoop");
	}
}
