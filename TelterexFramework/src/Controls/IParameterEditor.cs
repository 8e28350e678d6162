using System;

namespace Telterex.Framework.Controls
{
	/// <summary>
	/// An editor of one shader parameter: Name is the parameter's name (and label), Tag what the
	/// caller keeps with it; ValueChanged is raised when the user changes Value.
	/// </summary>
	public interface IParameterEditor
	{
		string Name { get; set; }
		object Tag { get; set; }
		object Value { get; set; }
		event EventHandler ValueChanged;
	}
}
