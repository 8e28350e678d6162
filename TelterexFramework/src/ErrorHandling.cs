using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Collects the errors of the application in Log (follow Log.AddedItem for new ones). Errors
	/// above Info level are also shown to the user when the reporting thread has an open form
	/// (Mono's Application.MessageLoop is false after a dialog has closed).
	/// </summary>
	public static class ErrorHandling
	{
		static ErrorHandling()
		{
			AppName = Application.ProductName;
			ErrorReportRecipients = new List<string>();
			Log = new ListEvent<ErrorEntry>();
		}

		public static string AppName { get; set; }
		public static string AppVersion { get; set; }
		public static List<string> ErrorReportRecipients { get; private set; }

		/// <summary>Every error reported so far, oldest first.</summary>
		public static ListEvent<ErrorEntry> Log { get; private set; }

		public static void CatchUnhandledExceptions()
		{
			Application.SetUnhandledExceptionMode( UnhandledExceptionMode.CatchException );
			Application.ThreadException += ( s, e ) => Error( e.Exception, "Unhandled exception", ErrorLevel.Severe );
			AppDomain.CurrentDomain.UnhandledException += ( s, e ) => Error( e.ExceptionObject as Exception, "Unhandled exception", ErrorLevel.Severe );
		}

		public static void Error( Exception e )
		{
			Error( e, null, ErrorLevel.Error );
		}

		public static void Error( Exception e, string message )
		{
			Error( e, message, ErrorLevel.Error );
		}

		public static void Error( Exception e, ErrorLevel level )
		{
			Error( e, null, level );
		}

		public static void Error( Exception e, string message, ErrorLevel level )
		{
			ErrorEntry entry = new ErrorEntry( e, message, level );
			lock ( Log )
				Log.Add( entry );
			System.Diagnostics.Trace.WriteLine( string.Format( "{0} [{1}] {2}", AppName, level, entry.Details ) );

			if ( level > ErrorLevel.Info && Application.OpenForms.Cast<Form>().Any( f => !f.InvokeRequired ) )
			{
				MessageBox.Show( entry.Details, AppName + " " + AppVersion + " - " + level, MessageBoxButtons.OK,
					level >= ErrorLevel.Error ? MessageBoxIcon.Error : level >= ErrorLevel.Warning ? MessageBoxIcon.Warning : MessageBoxIcon.Information );
			}
		}
	}
}
