/*
 * Tag names that must match tags defined in the project's tag settings.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Utilities
{
	public static class TagsManager
	{
		public static string Lava = "Lava";
		public static string Path = "Path";
		public static string Rock = "Rock";
		public static string Player = "Player";
	}
}
