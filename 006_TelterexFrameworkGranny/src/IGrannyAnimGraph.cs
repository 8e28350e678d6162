/*
 * Declares a disposable animation graph that fills or stores an editor graph and exposes its nodes
 * by id.
 */
using System;
using Telterex.Framework.Graph;

namespace Telterex.Framework.Granny
{
	public interface IGrannyAnimGraph : IDisposable
	{
		void PopulateGraph(IGraph graph);
		void StoreGraph(IGraph graph);

		int GetNodeCount();
		IGrannyAnimGraphNode GetNode(int id);
		void BuildSockets(IGraphNode node);
	}
}
