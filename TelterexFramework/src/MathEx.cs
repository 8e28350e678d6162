using System;

namespace Telterex.Framework
{
	public static class MathEx
	{
		/// <summary>The pitch factor of a shift by that many semitones: 12 gives 2, -12 gives 0.5.</summary>
		public static float Semitone( int semitones )
		{
			return (float)Math.Pow( 2.0, semitones / 12.0 );
		}
	}
}
