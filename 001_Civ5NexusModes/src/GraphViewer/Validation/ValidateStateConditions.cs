/*
 * Looks at every nub of every socket in the state graph and keeps only the EventCode Complete
 * conditions. It reports an error for each one whose event code is not in asset.EventCodes. It
 * runs only when both the document and the state graph exist.
 */
using System.ComponentModel;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny.State.Nubs;
using Civ5NexusModes.AssetViewer.Validation;

namespace Civ5NexusModes.GraphViewer.Validation
{
	/// <summary>Each "EventCode Complete" condition of a transition must wait for an event code the asset's animations have.</summary>
	[DisplayName( "State Conditions" )]
	[Description( "Checks that the conditions of the state machine wait for event codes of the asset" )]
	public class ValidateStateConditions : IValidator
	{
		public ValidateStateConditions()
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
				foreach ( IGraphSocket socket in node.Sockets )
				{
					foreach ( IGraphNub nub in socket.Nubs )
					{
						FFSMConditionECComplete complete = nub as FFSMConditionECComplete;
						// The failure points at the nub itself rather than its node or socket, so
						// inspecting it can select that one condition. The message shows the nub
						// through its string form.
						if ( complete != null && !asset.EventCodes.Contains( complete.EventCode ) )
							results.AddFailure( ValidationResultLevel.Error, string.Format( "{0}: {1}: transition {2}: '{3}' waits for event code {4}, which no animation of the asset has", asset.Name, asset.StateMachine, AssetValidation.Transition( socket ), nub, complete.EventCode ), asset.Failure( asset.StateMachine, nub ) );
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
