using System;

namespace Telterex.Framework
{
	public class WindowMessageRecievedArgs : EventArgs
	{
		public WindowMessageRecievedArgs( IntPtr sender, string message )
		{
			Sender = sender;
			Message = message;
		}

		/// <summary>The window (or id) the message came from.</summary>
		public IntPtr Sender { get; private set; }
		public string Message { get; private set; }
	}
}
