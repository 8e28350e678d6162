/*
 * Creates modules of type T for a fixed category and assigns that category to each module before
 * returning it.
 */
using System;
using Telterex.Framework;

namespace Telterex.Nexus.Launcher
{
    public class NexusModuleMaker<T> : IMaker where T : INexusModule
	{
		public NexusModuleMaker( INexusCategory category )
		{
			this.Category = category;
		}

		#region	=== IMaker Implementations ===

		public INexusCategory Category { get; private set; }

		public object Make()
		{
			// A null argument array makes Activator.CreateInstance call T's parameterless
			// constructor.
			return this.Make( null );
		}

		public object Make( params object[] args )
		{
			INexusModule module = (INexusModule)Activator.CreateInstance( typeof( T ), args );
			// For NexusModeModule, this assignment is what subscribes the module to its framework
			// and sets its button state.
			module.Category = this.Category;
			return module;
		}

		public string Name
		{
			get
			{
				return typeof( T ).Name;
			}
		}

		public Type Type
		{
			get
			{
				return typeof( T );
			}
		}

		#endregion

		/// <summary>
		/// Unlike Name, which is the bare type name, this returns T's display name.
		/// </summary>
		public override string ToString()
		{
			return typeof( T ).GetDisplayName();
		}
	};
}
