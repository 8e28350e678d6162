/*
 * Reads the compare method from state-time and path-option conditions on every transition of the
 * state graph. It reports an error when ReflectionHelper rejects the stored value as a
 * CompareMethod. It needs the state graph but not the document.
 */
using System.ComponentModel;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny.State.Nubs;
using Civ5NexusModes.AssetViewer.Validation;

namespace Civ5NexusModes.GraphViewer.Validation
{
	/// <summary>Each comparing condition of the state machine (state time, path option) must use a known compare method.</summary>
	[DisplayName( "Unknown Method" )]
	[Description( "Checks that the conditions of the state machine compare with a known method" )]
	public class ValidateUnknownMethod : IValidator
	{
		public ValidateUnknownMethod()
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
					foreach ( IGraphNub nub in socket.Nubs )
					{
						FFSMConditionCheckStateTime time = nub as FFSMConditionCheckStateTime;
						FFSMConditionCheckPathOption option = nub as FFSMConditionCheckPathOption;
						// Nubs of neither type give null, and the HasValue test below skips them.
						CompareMethod? method = time != null ? time.Method : option != null ? option.Method : (CompareMethod?)null;
						// The enum field can hold any integer, for example 99 read from a file.
						// The value is tested as an int, and on failure it is printed as a number,
						// since it may have no enum name.
						if ( method.HasValue && !ReflectionHelper.ValidEnumValue<CompareMethod>( (int)method.Value ) )
							results.AddFailure( ValidationResultLevel.Error, string.Format( "{0}: {1}: transition {2}: '{3}' compares with unknown method {4}", asset.Name, asset.StateMachine, AssetValidation.Transition( socket ), ReflectionHelper.GetDisplayName( nub ), (int)method.Value ), asset.Failure( asset.StateMachine, nub ) );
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
