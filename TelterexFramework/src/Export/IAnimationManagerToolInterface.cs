using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Telterex.Framework.Export
{
	/// <summary>
	/// What an animation export asks of the tool it runs in: the animations to cut from the scene's
	/// timeline, the range shown, bones, layers and their bone weights, and file names.
	/// </summary>
	public abstract class IAnimationManagerToolInterface
	{
		public abstract List<AnimationEntry> AnimationList { get; set; }
		public abstract int StartFrame { get; set; }
		public abstract int EndFrame { get; set; }
		public abstract int CurrentFrame { get; set; }
		public abstract string DefaultExportSettings { get; }
		public abstract List<string> BoneList { get; }
		public abstract List<LayerEntry> LayerList { get; set; }
		public abstract float GetBoneWeight( string szLayerName, string szBoneName );
		public abstract void SetBoneWeight( string szLayerName, string szBoneName, float fWeight );
		public abstract string GetAnimationFilename( AnimationEntry kEntry );

		/// <summary>
		/// Writes the exporter's animation settings: &lt;AnimationExport settings start end&gt; with one
		/// &lt;Animation name file ec start end/&gt; per entry.
		/// </summary>
		public void ExportToFile( string szFilename )
		{
			XmlDocument kDoc = new XmlDocument();
			XmlElement kRoot = kDoc.CreateElement( "AnimationExport" );
			kRoot.SetAttribute( "settings", DefaultExportSettings );
			kRoot.SetAttribute( "start", StartFrame.ToString( CultureInfo.InvariantCulture ) );
			kRoot.SetAttribute( "end", EndFrame.ToString( CultureInfo.InvariantCulture ) );
			kDoc.AppendChild( kRoot );
			foreach ( AnimationEntry kEntry in AnimationList )
			{
				XmlElement kElement = kDoc.CreateElement( "Animation" );
				kElement.SetAttribute( "name", kEntry.AnimationName );
				kElement.SetAttribute( "file", kEntry.AnimationFilename );
				kElement.SetAttribute( "ec", kEntry.EventCode.ToString( CultureInfo.InvariantCulture ) );
				kElement.SetAttribute( "start", kEntry.StartFrame.ToString( CultureInfo.InvariantCulture ) );
				kElement.SetAttribute( "end", kEntry.EndFrame.ToString( CultureInfo.InvariantCulture ) );
				kRoot.AppendChild( kElement );
			}
			kDoc.Save( szFilename );
		}
	}
}
