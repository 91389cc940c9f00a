/*
 * Float range whose GetRandom returns a value from Min to Max, with both ends inclusive for float
 * Random.Range.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Utilities.MinMax
{
	[Serializable]
	public class MinMaxFloat : MinMaxRange<float>
	{
		public MinMaxFloat()
		{
		}

		public MinMaxFloat(float min, float max) : base(min, max)
		{
		}

		public float GetRandom()
		{
			return UnityEngine.Random.Range(Min, Max);
		}
	}
}
