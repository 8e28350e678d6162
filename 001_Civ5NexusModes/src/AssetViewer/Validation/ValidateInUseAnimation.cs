using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer.Validation
{
	/// <summary>
	/// Each event code of the asset's animations must be played by one of its anim graphs. Checked only when every
	/// listed anim graph loaded (a missing one is reported by "Exist Asset").
	/// </summary>
	[DisplayName( "In Use Animation" )]
	[Description( "Checks that every animation of an asset is played by one of its anim graphs" )]
	public class ValidateInUseAnimation : IValidator
	{
		public ValidateInUseAnimation()
		{
			Enabled = true;
		}

		public bool Enabled { get; set; }

		public void Evaluate( IValidationResults results )
		{
			AssetValidation asset = AssetValidation.From( results.Sender );
			if ( asset.Document == null || !asset.AllGraphsLoaded )
				return;
			HashSet<int> played = new HashSet<int>();
			foreach ( IGraph graph in asset.Graphs.Values )
				foreach ( IGrannyEventCodeProvider node in graph.Nodes.OfType<IGrannyEventCodeProvider>() )
					played.UnionWith( node.GetEventCodes );

			XmlDoc document = asset.Document;
			for ( XmlNode node = document.Child( document.Find( "Asset" ), "Animation" ); node != null; node = document.Sibling( node, "Animation" ) )
			{
				foreach ( int code in AssetValidation.Codes( document, node ) )
				{
					if ( !played.Contains( code ) )
						results.AddFailure( ValidationResultLevel.Warning, string.Format( "{0}: animation '{1}' (event code {2}) is played by no anim graph", asset.Name, document.GetAttrib( node, "name" ), code ), asset.Failure( node, null ) );
				}
			}
		}

		public void Inspect( IValidationResults results, object context )
		{
			AssetValidationItem.Inspect( context );
		}
	}
}
