namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Represents an anonymous node.  Encapsulates parameterization of any given node.
	/// </summary>
	public interface IGrannyAnimGraphNode
	{
		/// <summary>
		/// Parameters are looked up by name, and the caller chooses the value type T.
		/// </summary>
		void SetValue<T>(string paramName, T value);
		T GetValue<T>(string paramName);

		int InputEdgeCount { get; }
		int OutputEdgeCount { get; }
	}
}
