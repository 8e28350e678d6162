namespace Telterex.Framework.Granny
{
	/// <summary>Base of the value types a flow graph socket carries.</summary>
	public class GrannySocketType
	{
	}
}
