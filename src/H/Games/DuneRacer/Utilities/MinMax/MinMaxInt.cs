/*
 * Int range whose GetRandom excludes Max: Min 1 and Max 4 yield 1, 2 or 3, and Min equal to Max
 * yields Min.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Utilities.MinMax
{
	[Serializable]
	public class MinMaxInt : MinMaxRange<int>
	{
		public MinMaxInt()
		{
		}

		public MinMaxInt(int min, int max) : base(min, max)
		{
		}

		public int GetRandom()
		{
			return UnityEngine.Random.Range(Min, Max);
		}
	}
}
