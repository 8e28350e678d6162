using System;

namespace Telterex.Framework
{
	/// <summary>An object that holds a service provider and looks services up through it.</summary>
	public interface IServiceProviderProvider
	{
		IServiceProvider ServiceProvider { get; set; }
		T GetService<T>();
	}
}
