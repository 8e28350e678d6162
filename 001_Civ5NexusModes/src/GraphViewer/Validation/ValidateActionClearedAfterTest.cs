/*
 * Walks every socket of every node in the asset's state graph. It warns when a socket checks the
 * Action path option but holds no nub that sets that option to 0. It returns at once when the
 * asset has no state graph, and Inspect passes a failure's context to AssetValidationItem.Inspect.
 */
using System.ComponentModel;
using System.Linq;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny.State;
using Telterex.Framework.Granny.State.Nubs;
using Civ5NexusModes.AssetViewer.Validation;

namespace Civ5NexusModes.GraphViewer.Validation
{
	/// <summary>A transition that tests the Action path option must set it back to 0 ("Set Path Option" Action 0), so the action is taken once.</summary>
	[DisplayName( "Action Cleared After Test" )]
	[Description( "Checks that a transition testing the action clears it" )]
	public class ValidateActionClearedAfterTest : IValidator
	{
		public ValidateActionClearedAfterTest()
		{
			Enabled = true;
		}

		public bool Enabled { get; set; }

		public void Evaluate( IValidationResults results )
		{
			AssetValidation asset = AssetValidation.From( results.Sender );
			if ( asset.StateGraph == null )
				return;
			foreach ( IGraphNode node in asset.StateGraph.Nodes )
			{
				foreach ( IGraphSocket socket in node.Sockets )
				{
					bool tests = socket.Nubs.OfType<FFSMConditionCheckPathOption>().Any( nub => nub.Option == PathOption.Action );
					// The exact-type test leaves out subclasses of
					// FFSMConditionEventSetPathOption, so a derived event that sets Action to 0
					// does not count as clearing it. Any one matching nub on the same socket is
					// enough.
					bool clears = socket.Nubs.OfType<FFSMConditionEventSetPathOption>().Any( nub => nub.GetType() == typeof( FFSMConditionEventSetPathOption ) && nub.Option == PathOption.Action && nub.Value == 0 );
					// Example: a socket that checks Action and sets Action to 1 gets a warning,
					// while the same socket setting Action to 0 passes.
					if ( tests && !clears )
						results.AddFailure( ValidationResultLevel.Warning, string.Format( "{0}: {1}: transition {2} tests the action but does not set it back to 0", asset.Name, asset.StateMachine, AssetValidation.Transition( socket ) ), asset.Failure( asset.StateMachine, socket ) );
				}
			}
		}

		public void Inspect( IValidationResults results, object context )
		{
			AssetValidationItem.Inspect( context );
		}
	}
}
