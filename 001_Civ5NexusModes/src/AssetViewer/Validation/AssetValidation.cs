using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Telterex.Framework;
using Telterex.Framework.Graph;
using Telterex.Framework.Granny;

namespace Civ5NexusModes.AssetViewer.Validation
{
	/// <summary>
	/// What the asset validators check: one asset description (.fxsxml) and the state machine and anim graphs it
	/// lists, read from the sender of a run. 007's "Validate Everything" hands a PropertyBag ("fxsxml": path,
	/// document, event codes, anim graph names; "fsmxml": name, state graph; each graph file name: name, graph). An
	/// open Asset View hands itself: its document, with the files it lists loaded here. Event codes and graph names
	/// are read from the document in both cases; a file that is not there or does not load stays out of StateGraph
	/// and Graphs.
	/// </summary>
	public class AssetValidation
	{
		AssetValidation()
		{
			EventCodes = new List<int>();
			AnimGraphs = new List<string>();
			Graphs = new Dictionary<string, IGraph>( StringComparer.OrdinalIgnoreCase );
		}

		/// <summary>The .fxsxml path, null when the sender names no asset.</summary>
		public string File { get; private set; }
		public XmlDoc Document { get; private set; }
		/// <summary>The event codes of the asset's animations ("ec" of each Animation entry).</summary>
		public List<int> EventCodes { get; private set; }
		/// <summary>The file names of the asset's AnimGraph entries.</summary>
		public List<string> AnimGraphs { get; private set; }
		public string StateMachine { get; private set; }
		public IGraph StateGraph { get; private set; }
		/// <summary>The loaded anim graphs by file name.</summary>
		public Dictionary<string, IGraph> Graphs { get; private set; }

		/// <summary>The file name of the asset, starting each failure message.</summary>
		public string Name
		{
			get { return Path.GetFileName( File ); }
		}

		/// <summary>Every listed anim graph loaded.</summary>
		public bool AllGraphsLoaded
		{
			get { return AnimGraphs.TrueForAll( Graphs.ContainsKey ); }
		}

		public static AssetValidation From( object sender )
		{
			AssetValidation asset = new AssetValidation();
			PropertyBag bag = sender as PropertyBag;
			IAssetProvider provider = sender as IAssetProvider;
			if ( bag != null )
			{
				List<object> fxsxml;
				if ( bag.TryGetValue( "fxsxml", out fxsxml ) )
					asset.Read( (string)fxsxml[0], (XmlDoc)fxsxml[1] );
				asset.StateGraph = Loaded( bag, "fsmxml" );
				foreach ( string graph in asset.AnimGraphs )
					asset.AddGraph( graph, Loaded( bag, graph ) );
			}
			else if ( provider != null && provider.AssetContents is AssetDocument )
			{
				asset.Read( provider.Asset, ( (AssetDocument)provider.AssetContents ).Document );
				asset.Load();
			}
			return asset;
		}

		/// <summary>The place of a failure: Inspect opens the asset in its Asset View, selects the entry and shows the item.</summary>
		public object Failure( object entry, object item )
		{
			return new AssetValidationItem( File, entry, item );
		}

		/// <summary>A transition of the state machine for messages: "from -> to".</summary>
		public static string Transition( IGraphSocket socket )
		{
			IStateGraphSocket transition = socket as IStateGraphSocket;
			return string.Format( "{0} -> {1}", State( socket.Owner ), State( transition != null ? transition.Node : null ) );
		}

		public static string State( IGraphNode node )
		{
			return node == null ? "(none)" : node.Text.Length > 0 ? node.Text : "state " + node.ID;
		}

		static IGraph Loaded( PropertyBag bag, string key )
		{
			List<object> values;
			return bag.TryGetValue( key, out values ) && values.Count > 1 ? values[1] as IGraph : null;
		}

		void AddGraph( string name, IGraph graph )
		{
			if ( graph != null )
				Graphs[name] = graph;
		}

		void Read( string file, XmlDoc document )
		{
			File = file;
			Document = document;
			XmlNode asset = document.Find( "Asset" );
			for ( XmlNode node = document.Child( asset, "Animation" ); node != null; node = document.Sibling( node, "Animation" ) )
				EventCodes.AddRange( Codes( document, node ) );
			for ( XmlNode node = document.Child( asset, "AnimGraph" ); node != null; node = document.Sibling( node, "AnimGraph" ) )
				AnimGraphs.Add( document.GetAttrib( node, "file" ) );
			StateMachine = document.GetAttrib( document.Child( asset, "StateMachine" ), "file" );
		}

		/// <summary>The event codes of an Animation entry: "1000,1010,,x" gives 1000 and 1010.</summary>
		public static List<int> Codes( XmlDoc document, XmlNode animation )
		{
			List<int> codes = new List<int>();
			foreach ( string text in document.GetAttrib( animation, "ec" ).Split( new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries ) )
			{
				int code;
				if ( int.TryParse( text, out code ) )
					codes.Add( code );
			}
			return codes;
		}

		/// <summary>Loads the listed state machine and anim graphs that are there; what does not load is logged by the loader.</summary>
		void Load()
		{
			IGrannyLoader loader = Context.Get<IGrannyLoader>();
			IVirtualSpace space = Context.Get<IVirtualSpace>();
			if ( space.FindFullPath( StateMachine ) != null )
				StateGraph = loader.LoadStateGraph( StateMachine, null );
			foreach ( string graph in AnimGraphs )
			{
				if ( space.FindFullPath( graph ) == null )
					continue;
				try
				{
					AddGraph( graph, loader.LoadAnimationGraph( graph, null ) );
				}
				catch ( Exception e )
				{
					ExceptionLogger.Log( e, "Error loading anim graph: " + graph );
				}
			}
		}
	}

	/// <summary>Where a validation failure points: the asset, its entry (a file name, or the entry node) and the item found.</summary>
	public class AssetValidationItem
	{
		public AssetValidationItem( string asset, object entry, object item )
		{
			Asset = asset;
			Entry = entry;
			Item = item;
		}

		public string Asset { get; private set; }
		public object Entry { get; private set; }
		public object Item { get; private set; }

		/// <summary>
		/// Opens the asset in its Asset View (or brings it forward) and selects the entry; an item inside a listed file
		/// is then shown in that file's editor, opened linked to the Asset View, when the editor can select items.
		/// </summary>
		public static void Inspect( object context )
		{
			AssetValidationItem failure = context as AssetValidationItem;
			if ( failure == null || string.IsNullOrEmpty( failure.Asset ) )
				return;
			AssetViewForm view = Context.Get<IAssetManager>().LaunchAsset( failure.Asset ) as AssetViewForm;
			if ( view == null )
				return;
			view.SelectAssetItem( failure.Entry );
			string file = failure.Entry as string;
			if ( file != null && failure.Item != null )
			{
				ISelectAssetItem editor = view.OpenAsset( file ) as ISelectAssetItem;
				if ( editor != null )
					editor.SelectAssetItem( failure.Item );
			}
		}
	}
}
