using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using Telterex.Framework;
using Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer.Validation
{
	/// <summary>
	/// Each file the asset lists must be there under the asset paths; an entry naming no file is a warning. Only
	/// file entries (the element names of AssetResourceType) are checked, not e.g. BoneUsage.
	/// </summary>
	[DisplayName( "Exist Asset" )]
	[Description( "Checks that every file an asset lists exists" )]
	public class ValidateExistAsset : IValidator
	{
		public ValidateExistAsset()
		{
			Enabled = true;
		}

		public bool Enabled { get; set; }

		public void Evaluate( IValidationResults results )
		{
			AssetValidation asset = AssetValidation.From( results.Sender );
			if ( asset.Document == null )
				return;
			IVirtualSpace space = Context.Get<IVirtualSpace>();
			HashSet<string> entries = new HashSet<string>( Enum.GetValues( typeof( AssetResourceType ) ).Cast<object>().Select( DataNameAttribute.GetDataName ).Where( name => name != null ) );
			XmlDoc document = asset.Document;
			for ( XmlNode node = document.Child( document.Find( "Asset" ) ); node != null; node = document.Sibling( node ) )
			{
				string file = document.GetAttrib( node, "file" );
				if ( !entries.Contains( node.Name ) )
					continue;
				if ( file.Length == 0 )
					results.AddFailure( ValidationResultLevel.Warning, string.Format( "{0}: a {1} entry names no file", asset.Name, node.Name ), asset.Failure( node, null ) );
				else if ( space.FindFullPath( file ) == null )
					results.AddFailure( ValidationResultLevel.Error, string.Format( "{0}: {1} file {2} is missing", asset.Name, node.Name, file ), asset.Failure( node, null ) );
			}
		}

		public void Inspect( IValidationResults results, object context )
		{
			AssetValidationItem.Inspect( context );
		}
	}
}
