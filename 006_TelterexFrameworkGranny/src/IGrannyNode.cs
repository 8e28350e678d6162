namespace Telterex.Framework.Granny
{
	///<summary>
	///Represents an anonymous node.  Encapsulates parameterization of any given node.
	///</summary>
	public interface IGrannyNode
	{
		/// <summary>
		/// AcquireValues reads from the graph node; ApplyValues writes back to it.
		/// </summary>
		void AcquireValues(IGrannyAnimGraphNode node);
		void ApplyValues(IGrannyAnimGraphNode node);
	}
}
