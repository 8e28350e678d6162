/*
 * Records one reported error, stamped with the local time at which the entry is made.
 */
using System;

namespace Telterex.Framework
{
	/// <summary>One error in the ErrorHandling log.</summary>
	public class ErrorEntry
	{
		public ErrorEntry( Exception exception, string message, ErrorLevel level )
		{
			Time = DateTime.Now;
			Exception = exception;
			Level = level;
			// A null or empty message falls back to the exception's message, or to an empty string
			// when there is no exception.
			Message = !string.IsNullOrEmpty( message ) ? message : ( exception != null ? exception.Message : "" );
		}

		public DateTime Time { get; private set; }
		public ErrorLevel Level { get; private set; }
		public string Message { get; private set; }
		public Exception Exception { get; private set; }

		/// <summary>The message followed by the exception's full text.</summary>
		public string Details
		{
			get { return Exception == null ? Message : Message + Environment.NewLine + Environment.NewLine + Exception; }
		}
	}
}
