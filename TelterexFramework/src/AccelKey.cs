using System;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>A key combination and the handler that KeyHelper.ProcessCmdKeys runs for it.</summary>
	public class AccelKey
	{
		public AccelKey( Keys keys, EventHandler handler )
		{
			Keys = keys;
			Handler = handler;
		}

		internal Keys Keys { get; private set; }
		internal EventHandler Handler { get; private set; }
	}
}
