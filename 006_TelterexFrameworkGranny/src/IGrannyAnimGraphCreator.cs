/*
 * Creates animation graph objects, loads them from a file and saves them to one.
 */
namespace Telterex.Framework.Granny
{
	public interface IGrannyAnimGraphCreator
	{
		IGrannyAnimGraph CreateAnimGraph();
		IGrannyAnimGraph LoadAnimGraph(string file);
		void SaveAnimGraph(IGrannyAnimGraph container, string file);
	}
}
