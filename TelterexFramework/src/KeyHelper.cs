using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	public static class KeyHelper
	{
		/// <summary>True while an Alt key is held.</summary>
		public static bool AltPressed
		{
			get { return ( Control.ModifierKeys & Keys.Alt ) != 0; }
		}

		/// <summary>Runs the handler of the accelerator matching keyData with sender and e; false when none matches.</summary>
		public static bool ProcessCmdKeys( Control sender, EventArgs e, Keys keyData, AccelKey[] accelKeys )
		{
			foreach ( AccelKey accelKey in accelKeys )
			{
				if ( accelKey.Keys == keyData )
				{
					accelKey.Handler( sender, e );
					return true;
				}
			}
			return false;
		}
	}
}
