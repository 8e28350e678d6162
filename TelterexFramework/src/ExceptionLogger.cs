/*
 * Adds entries straight to ErrorHandling.Log under its lock, without the trace output or message
 * box that ErrorHandling.Error gives.
 */
using System;

namespace Telterex.Framework
{
	/// <summary>Writes problems to ErrorHandling.Log without showing them.</summary>
	public static class ExceptionLogger
	{
		public static void Log( string title, string message, ValidationResultLevel level )
		{
			// Error maps to Error, Warning to Warning, and any other level to Info.
			ErrorLevel errorLevel = level == ValidationResultLevel.Error ? ErrorLevel.Error : level == ValidationResultLevel.Warning ? ErrorLevel.Warning : ErrorLevel.Info;
			lock ( ErrorHandling.Log )
				ErrorHandling.Log.Add( new ErrorEntry( null, title + ": " + message, errorLevel ) );
		}

		public static void Log( Exception e )
		{
			Log( e, e.Message );
		}

		public static void Log( Exception e, string message )
		{
			lock ( ErrorHandling.Log )
				ErrorHandling.Log.Add( new ErrorEntry( e, message, ErrorLevel.Error ) );
		}
	}
}
