/*
 * Generic min/max pair with inclusive range tests and strict below and above checks.
 */
using System;
using UnityEngine;

namespace H.Games.DuneRacer.Utilities.MinMax
{
	public class MinMaxRange<T> where T : IComparable
	{
		[SerializeField] private T min;
		[SerializeField] private T max;

		public T Min
		{
			get => min;
			// Setting Min above Max stores Max instead, so with range 2..5, Min = 7 becomes 5. The
			// constructors skip this clamping.
			set => min = value.CompareTo(max) > 0 ? max : value;
		}

		public T Max
		{
			get => max;
			// Setting Max below Min stores Min instead.
			set => max = value.CompareTo(min) < 0 ? min : value;
		}

		public MinMaxRange()
		{
			min = default(T);
			max = default(T);
		}

		public MinMaxRange(T min, T max)
		{
			this.min = min;
			this.max = max;
		}

		public bool IsInRange(T value)
		{
			return value.CompareTo(min) >= 0 && value.CompareTo(max) <= 0;
		}

		public bool IsLower(T value)
		{
			return value.CompareTo(min) < 0;
		}

		public bool IsHigher(T value)
		{
			return value.CompareTo(max) > 0;
		}
	}
}
