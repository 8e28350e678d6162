using System.Drawing;

namespace Telterex.Framework.Graph
{
	/// <summary>A node showing the data it refers to (a name and an image).</summary>
	public interface IGraphDataProvider
	{
		string GraphDataName { get; }
		Image GraphDataImage { get; }
	}
}
