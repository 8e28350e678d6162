namespace Telterex.Framework.Graph
{
	/// <summary>A condition or event attached to a socket.</summary>
	public interface IGraphNub : IUniqueID, ITagProvider
	{
		string Text { get; set; }
		float Order { get; set; }
		IGraphSocket Owner { get; }
		NubType NubType { get; }
	}
}
