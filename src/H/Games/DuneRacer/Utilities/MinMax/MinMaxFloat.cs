using System;
using UnityEngine;

namespace H.Games.DuneRacer.Utilities.MinMax
{
	[Serializable]
	public class MinMaxFloat : MinMaxRange<float>
	{
		public float GetRandom()
		{
			return UnityEngine.Random.Range(Min, Max);
		}
	}
}
