/*
 * A plain name and value pair of strings, with no behavior.
 */
namespace Telterex.ModBuddy.Civ5ModBuildTasks
{
	class ModProperty
	{
		public string Name { get; set; }
		public string Value { get; set; }
	}
}
