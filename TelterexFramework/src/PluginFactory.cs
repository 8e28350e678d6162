using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Telterex.Framework
{
	/// <summary>
	/// Collects the concrete types (public or not) that implement or derive from a plug-in type,
	/// from assemblies and from the DLLs of a folder. A DLL that cannot be loaded is skipped.
	/// </summary>
	public class PluginFactory
	{
		public PluginFactory( Type pluginType )
		{
			PluginType = pluginType;
			Plugins = new List<Type>();
		}

		public Type PluginType { get; private set; }
		public List<Type> Plugins { get; private set; }

		public void ScanAssembly( Assembly assembly )
		{
			Type[] types;
			try
			{
				types = assembly.GetTypes();
			}
			catch ( ReflectionTypeLoadException e )
			{
				types = e.Types;
			}

			foreach ( Type type in types )
			{
				try
				{
					if ( type != null && !type.IsAbstract && !type.IsInterface && PluginType.IsAssignableFrom( type ) && !Plugins.Contains( type ) )
						Plugins.Add( type );
				}
				catch ( TypeLoadException )
				{
					// A type whose own dependencies are missing here cannot be a plug-in.
				}
			}
		}

		public void ScanDirectory( string directory, string pattern )
		{
			foreach ( string file in Directory.GetFiles( directory, pattern ) )
			{
				Assembly assembly;
				try
				{
					assembly = Assembly.LoadFrom( file );
				}
				catch ( Exception )
				{
					// Not a .NET assembly, or it cannot be loaded here.
					continue;
				}
				ScanAssembly( assembly );
			}
		}
	}
}
