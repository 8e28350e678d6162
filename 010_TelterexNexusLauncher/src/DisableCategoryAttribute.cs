using System;

namespace Telterex.Nexus.Launcher
{
	/// <summary>[DisableCategory(Disabled = true)] keeps a category out of the launcher.</summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class DisableCategoryAttribute : Attribute
	{
		public DisableCategoryAttribute()
		{
			Disabled = true;
		}

		public bool Disabled { get; set; }
	}
}
