using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// Window functions of user32. On Windows they call user32; elsewhere (Mono on Linux, where
	/// user32 does not exist) they act on the open forms of this process through Windows Forms.
	/// </summary>
	public static class NativeMethods
	{
		public enum SW
		{
			Hide = 0,
			ShowNormal = 1,
			ShowMinimized = 2,
			Maximize = 3,
			ShowNoActivate = 4,
			Show = 5,
			Minimize = 6,
			ShowMinNoActive = 7,
			ShowNA = 8,
			Restore = 9,
			ShowDefault = 10,
		}

		internal static readonly bool IsWin32 = Environment.OSVersion.Platform == PlatformID.Win32NT;

		public static IntPtr FindWindow( IntPtr className, string windowName )
		{
			if ( IsWin32 )
				return Win32.FindWindow( className, windowName );
			foreach ( Form form in Application.OpenForms )
				if ( form.IsHandleCreated && form.Text == windowName )
					return form.Handle;
			return IntPtr.Zero;
		}

		public static bool IsIconic( IntPtr hWnd )
		{
			if ( IsWin32 )
				return Win32.IsIconic( hWnd );
			Form form = Control.FromHandle( hWnd ) as Form;
			return form != null && form.WindowState == FormWindowState.Minimized;
		}

		public static bool ShowWindowAsync( IntPtr hWnd, int nCmdShow )
		{
			return ShowWindowAsync( hWnd, (SW)nCmdShow );
		}

		public static bool ShowWindowAsync( IntPtr hWnd, SW nCmdShow )
		{
			if ( IsWin32 )
				return Win32.ShowWindowAsync( hWnd, (int)nCmdShow );
			Form form = Control.FromHandle( hWnd ) as Form;
			if ( form == null )
				return false;
			form.BeginInvoke( new MethodInvoker( delegate
			{
				switch ( nCmdShow )
				{
					case SW.Hide: form.Hide(); break;
					case SW.ShowMinimized:
					case SW.Minimize:
					case SW.ShowMinNoActive: form.WindowState = FormWindowState.Minimized; break;
					case SW.Maximize: form.WindowState = FormWindowState.Maximized; break;
					case SW.ShowNormal:
					case SW.Restore: form.WindowState = FormWindowState.Normal; form.Show(); break;
					default: form.Show(); break;
				}
			} ) );
			return true;
		}

		public static bool SetForegroundWindow( IntPtr hWnd )
		{
			if ( IsWin32 )
				return Win32.SetForegroundWindow( hWnd );
			Form form = Control.FromHandle( hWnd ) as Form;
			if ( form == null )
				return false;
			form.Activate();
			return true;
		}

		static bool idlePassed;
		static Timer idleTimer;

		/// <summary>
		/// True when input or other window messages wait in this thread's queue. Without user32
		/// the queue cannot be peeked; Mono raises Application.Idle each time its queue runs empty,
		/// and a 15 ms timer keeps that happening while nothing else comes, so every other call
		/// answers true: one idle pass per Idle event.
		/// </summary>
		public static bool MessagePending
		{
			get
			{
				if ( IsWin32 )
				{
					Win32.MSG msg;
					return Win32.PeekMessage( out msg, IntPtr.Zero, 0, 0, 0 );
				}
				if ( idleTimer == null )
				{
					idleTimer = new Timer();
					idleTimer.Interval = 15;
					idleTimer.Start();
				}
				idlePassed = !idlePassed;
				return !idlePassed;
			}
		}

		internal static class Win32
		{
			[StructLayout( LayoutKind.Sequential )]
			public struct MSG
			{
				public IntPtr hwnd;
				public int message;
				public IntPtr wParam;
				public IntPtr lParam;
				public int time;
				public int x, y;
			}

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			public static extern IntPtr FindWindow( IntPtr lpClassName, string lpWindowName );

			[DllImport( "user32.dll" )]
			public static extern bool IsIconic( IntPtr hWnd );

			[DllImport( "user32.dll" )]
			public static extern bool ShowWindowAsync( IntPtr hWnd, int nCmdShow );

			[DllImport( "user32.dll" )]
			public static extern bool SetForegroundWindow( IntPtr hWnd );

			[DllImport( "user32.dll" )]
			public static extern bool PeekMessage( out MSG lpMsg, IntPtr hWnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg );

			[DllImport( "user32.dll", CharSet = CharSet.Auto )]
			public static extern IntPtr SendMessage( IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam );
		}
	}
}
