using System;
using System.ComponentModel;
using System.Threading;

namespace Telterex.Framework
{
	/// <summary>
	/// Posts delegates from worker threads to the thread that created the component (the UI
	/// thread): PostDelegate returns at once, the delegate runs later on that thread.
	/// </summary>
	public class UIThreadEventComponent : Component
	{
		readonly SynchronizationContext context = SynchronizationContext.Current;

		public void PostDelegate( Delegate method, params object[] args )
		{
			if ( context != null )
				context.Post( state => method.DynamicInvoke( args ), null );
			else
				method.DynamicInvoke( args );
		}
	}
}
