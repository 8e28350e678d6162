namespace Telterex.Framework.Graph
{
	/// <summary>A node told when its sockets have been built from saved or native data.</summary>
	public interface ISocketBuilder
	{
		void OnSocketsBuilt();
	}
}
