namespace Telterex.Framework.Granny
{
	/// <summary>
	/// Interface used for providing information on callback functions.
	/// </summary>
	public interface IGrannyCallbackInfo
	{
		/// <summary>
		/// The index is a parameter position, expected below GetMaxParameters for the same
		/// function.
		/// </summary>
		string GetParameterName(GrannyCallbackFunction func, int index);
		int GetMaxParameters(GrannyCallbackFunction func);
		bool IsParameterRequired(GrannyCallbackFunction func, int index);
	}
}
