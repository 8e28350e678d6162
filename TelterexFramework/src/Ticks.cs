using System.Diagnostics;

namespace Telterex.Framework
{
	/// <summary>A steady clock for playback.</summary>
	public static class Ticks
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();

		/// <summary>Seconds since the clock started.</summary>
		public static float SecondsCount
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}
}
