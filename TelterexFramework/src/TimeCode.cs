using System;

namespace Telterex.Framework
{
	public enum TimeCodeFormat
	{
		/// <summary>h:mm:ss:cc, cc being hundredths of a second.</summary>
		Ticks,
	}

	public static class TimeCode
	{
		/// <summary>A time in seconds as text; 75.5 gives "0:01:15:50".</summary>
		public static string ToString( float seconds, TimeCodeFormat format )
		{
			long hundredths = (long)Math.Round( Math.Max( seconds, 0f ) * 100.0 );
			return string.Format( "{0}:{1:00}:{2:00}:{3:00}", hundredths / 360000, hundredths / 6000 % 60, hundredths / 100 % 60, hundredths % 100 );
		}
	}
}
