namespace Telterex.Framework.Graph
{
	/// <summary>A node showing one value as text.</summary>
	public interface IDisplayValue
	{
		string DisplayValue { get; }
	}
}
