/*
 * A plain holder of four settable strings, with no logic or validation.
 */
using System;

namespace Telterex.ModBuddy.Civ5ModBuildTasks
{
	class ModContent
	{
		public string Type { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public string FileName { get; set; }
	}
}
