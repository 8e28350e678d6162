using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Sends strings to windows with WM_COPYDATA. Messages sent by an instance (SendMessage) are
	/// read by the receiver's instance (HandleWindowMessage, MessageRecieved); messages sent with
	/// the static Send are read by ProcessWindowMessage and raise the static RecievedMessage. The
	/// two channels are told apart by COPYDATASTRUCT.dwData. Without user32 (Mono on Linux) a
	/// message reaches the windows of this process only, through their WndProc.
	/// </summary>
	public class WindowMessager
	{
		public delegate void MessageRecievedListener( object sender, WindowMessageRecievedArgs args );

		public event MessageRecievedListener MessageRecieved;
		public static event MessageRecievedListener RecievedMessage;

		const int WM_COPYDATA = 0x004A;
		const int InstanceChannel = 0x4E580001;
		const int StaticChannel = 0x4E580002;

		[StructLayout( LayoutKind.Sequential )]
		struct COPYDATASTRUCT
		{
			public IntPtr dwData;
			public int cbData;
			public IntPtr lpData;
		}

		readonly IntPtr ownHandle;

		public WindowMessager( IntPtr ownHandle )
		{
			this.ownHandle = ownHandle;
		}

		public void SendMessage( IntPtr hWnd, string message )
		{
			Deliver( hWnd, ownHandle, InstanceChannel, message );
		}

		public static void Send( IntPtr hWnd, string message )
		{
			Deliver( hWnd, IntPtr.Zero, StaticChannel, message );
		}

		/// <summary>Call from WndProc; true when the message was this messager's and is handled.</summary>
		public bool HandleWindowMessage( ref Message m )
		{
			string text;
			if ( !Read( m, InstanceChannel, out text ) )
				return false;
			if ( MessageRecieved != null )
				MessageRecieved( this, new WindowMessageRecievedArgs( m.WParam, text ) );
			m.Result = (IntPtr)1;
			return true;
		}

		/// <summary>Call from WndProc; true when the message came from Send and is handled.</summary>
		public static bool ProcessWindowMessage( Message m )
		{
			string text;
			if ( !Read( m, StaticChannel, out text ) )
				return false;
			if ( RecievedMessage != null )
				RecievedMessage( null, new WindowMessageRecievedArgs( m.WParam, text ) );
			return true;
		}

		static bool Read( Message m, int channel, out string text )
		{
			text = null;
			if ( m.Msg != WM_COPYDATA || m.LParam == IntPtr.Zero )
				return false;
			COPYDATASTRUCT data = (COPYDATASTRUCT)Marshal.PtrToStructure( m.LParam, typeof( COPYDATASTRUCT ) );
			if ( data.dwData != (IntPtr)channel )
				return false;
			text = Marshal.PtrToStringUni( data.lpData, data.cbData / 2 ).TrimEnd( '\0' );
			return true;
		}

		static void Deliver( IntPtr hWnd, IntPtr sender, int channel, string message )
		{
			if ( hWnd == IntPtr.Zero )
				return;
			Control target = null;
			if ( !NativeMethods.IsWin32 )
			{
				target = Control.FromHandle( hWnd );
				if ( target == null || target.IsDisposed )
					return;
			}

			COPYDATASTRUCT data = new COPYDATASTRUCT();
			data.dwData = (IntPtr)channel;
			data.cbData = ( message.Length + 1 ) * 2;
			data.lpData = Marshal.StringToHGlobalUni( message );
			IntPtr lParam = Marshal.AllocHGlobal( Marshal.SizeOf( typeof( COPYDATASTRUCT ) ) );
			try
			{
				Marshal.StructureToPtr( data, lParam, false );
				if ( NativeMethods.IsWin32 )
				{
					NativeMethods.Win32.SendMessage( hWnd, WM_COPYDATA, sender, lParam );
				}
				else
				{
					MethodInfo wndProc = typeof( Control ).GetMethod( "WndProc", BindingFlags.Instance | BindingFlags.NonPublic );
					MethodInvoker call = delegate { wndProc.Invoke( target, new object[] { Message.Create( hWnd, WM_COPYDATA, sender, lParam ) } ); };
					if ( target.InvokeRequired )
						target.Invoke( call );
					else
						call();
				}
			}
			finally
			{
				Marshal.FreeHGlobal( data.lpData );
				Marshal.FreeHGlobal( lParam );
			}
		}
	}
}
