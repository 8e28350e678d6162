/*
 * Marks a flow graph socket as receiving (Input) or sending (Output) values.
 */
namespace Telterex.Framework.Graph
{
	public enum FlowGraphSocketType
	{
		Input,
		Output
	}
}
