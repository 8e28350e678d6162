/*
 * Each read of Value draws a fresh number between Min and Max from one shared Random.
 */
using System;

namespace Telterex.Framework
{
	/// <summary>A float picked at random between Min and Max.</summary>
	public struct FuzzyFloat
	{
		static readonly Random random = new Random();

		public float Min;
		public float Max;

		public FuzzyFloat( float min, float max )
		{
			Min = min;
			Max = max;
		}

		public float Value
		{
			get
			{
				// Random is not thread-safe, hence the lock.
				lock ( random )
					return Min + (float)random.NextDouble() * ( Max - Min );
			}
		}

		public override string ToString()
		{
			return string.Format( "{0} .. {1}", Min, Max );
		}
	}
}
