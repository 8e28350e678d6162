/*
 * A plain holder of three settable strings, with no behavior.
 */
using System;

namespace Telterex.ModBuddy.Civ5ModBuildTasks
{
	class ModAction
	{
		public string Type { get; set; }
		public string Set { get; set; }
		public string FileName { get; set; }
	}
}
