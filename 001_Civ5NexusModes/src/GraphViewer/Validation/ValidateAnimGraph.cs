/*
 * Checks, once the asset has a document, each node of every named graph in asset.Graphs. Only
 * nodes that provide event codes are tested, and an error is reported for each of their codes
 * missing from asset.EventCodes. The graph's key names the graph in both the message and the
 * failure target.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Civ5NexusModes.AssetViewer.Validation;

namespace Civ5NexusModes.GraphViewer.Validation
{
	/// <summary>Each animation and sequence node of the asset's anim graphs must play event codes the asset's animations have.</summary>
	[DisplayName( "Anim Graph" )]
	[Description( "Checks that the anim graphs of an asset play its animations" )]
	public class ValidateAnimGraph : IValidator
	{
		public ValidateAnimGraph()
		{
			Enabled = true;
		}

		public bool Enabled { get; set; }

		public void Evaluate( IValidationResults results )
		{
			AssetValidation asset = AssetValidation.From( results.Sender );
			if ( asset.Document == null )
				return;
			foreach ( KeyValuePair<string, IGraph> graph in asset.Graphs )
			{
				foreach ( IGraphNode node in graph.Value.Nodes )
				{
					IGrannyEventCodeProvider player = node as IGrannyEventCodeProvider;
					if ( player == null )
						continue;
					foreach ( int code in player.GetEventCodes )
					{
						// Each missing code gets its own failure. A node playing codes 5 and 7
						// when the asset has neither yields two errors, and a code listed twice in
						// GetEventCodes is reported twice.
						if ( !asset.EventCodes.Contains( code ) )
							results.AddFailure( ValidationResultLevel.Error, string.Format( "{0}: {1}: node '{2}' plays event code {3}, which no animation of the asset has", asset.Name, graph.Key, node.Text, code ), asset.Failure( graph.Key, node ) );
					}
				}
			}
		}

		public void Inspect( IValidationResults results, object context )
		{
			AssetValidationItem.Inspect( context );
		}
	}
}
