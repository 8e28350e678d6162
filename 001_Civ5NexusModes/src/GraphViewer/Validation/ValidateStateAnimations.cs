/*
 * Checks each state node of the asset's state machine against the asset's list of anim graphs.
 * Nodes that are not state nodes are skipped, and nothing runs unless both the document and the
 * state graph are present.
 */
using System.ComponentModel;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;
using Civ5NexusModes.AssetViewer.Validation;

namespace Civ5NexusModes.GraphViewer.Validation
{
	/// <summary>Each state of the state machine must play an anim graph that the asset lists.</summary>
	[DisplayName( "State Animations" )]
	[Description( "Checks that every state plays an anim graph of its asset" )]
	public class ValidateStateAnimations : IValidator
	{
		public ValidateStateAnimations()
		{
			Enabled = true;
		}

		public bool Enabled { get; set; }

		public void Evaluate( IValidationResults results )
		{
			AssetValidation asset = AssetValidation.From( results.Sender );
			if ( asset.Document == null || asset.StateGraph == null )
				return;
			foreach ( IGraphNode node in asset.StateGraph.Nodes )
			{
				IGrannyStateNode state = node as IGrannyStateNode;
				if ( state == null )
					continue;
				// A null or empty Asset is only a warning. A named anim graph that the asset does
				// not list is an error.
				if ( string.IsNullOrEmpty( state.Asset ) )
					results.AddFailure( ValidationResultLevel.Warning, string.Format( "{0}: {1}: state '{2}' plays no anim graph", asset.Name, asset.StateMachine, AssetValidation.State( node ) ), asset.Failure( asset.StateMachine, node ) );
				else if ( !asset.AnimGraphs.Exists( graph => string.Compare( graph, state.Asset, true ) == 0 ) )
					results.AddFailure( ValidationResultLevel.Error, string.Format( "{0}: {1}: state '{2}' plays {3}, which the asset does not list", asset.Name, asset.StateMachine, AssetValidation.State( node ), state.Asset ), asset.Failure( asset.StateMachine, node ) );
			}
		}

		public void Inspect( IValidationResults results, object context )
		{
			AssetValidationItem.Inspect( context );
		}
	}
}
