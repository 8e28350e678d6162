using System.Drawing;

namespace Telterex.Framework.Scrollables
{
	/// <summary>A mark at a time on a timeline row; the key track moves it by setting Time.</summary>
	public interface IKey
	{
		float Time { get; set; }
		Color Color { get; }
	}
}
