/*
 * Declares save and load operations for animation graphs, state machine graphs and trigger
 * systems, plus a factory for graph nubs. The load methods take an IServiceProvider, while trigger
 * saving takes an IAssetProvider.
 */
using System;
using Telterex.Framework.Graph;
using Telterex.Framework.Trigger;

namespace Telterex.Framework.Granny
{
	public interface IGrannyLoader
	{
		Factory<IGraphNub> NubFactory { get; }

		//Animation graph save/load methods
		void SaveAnimationGraph(IGraph graph, string file);
		IGraph LoadAnimationGraph(string file, IServiceProvider provider);

		//State machine save/load methods
		void SaveStateGraph(IGraph graph, string file);
		IGraph LoadStateGraph(string file, IServiceProvider provider);

		//Trigger system
		void SaveTriggerSystem(ITriggerSystem trigsys, string file, IAssetProvider provider);
		ITriggerSystem LoadTriggerSystem(string file, IServiceProvider provider);
		/// <summary>
		/// Builds a new trigger system from the provider instead of reading one from a file.
		/// </summary>
		ITriggerSystem CreateTriggerSystem(IServiceProvider provider);
	}
}
