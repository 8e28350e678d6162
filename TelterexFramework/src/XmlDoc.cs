using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Telterex.Framework
{
	/// <summary>
	/// A thin helper over XmlDocument. Lookups given a null node return null; a missing attribute
	/// reads as "" (string) or default(T). Numbers use the invariant culture; bool reads "1" or "true".
	/// </summary>
	public class XmlDoc
	{
		public XmlDoc()
		{
			Document = new XmlDocument();
		}

		public XmlDoc( string path ) : this()
		{
			Document.Load( path );
		}

		public XmlDoc( Stream stream ) : this()
		{
			using ( stream )
				Document.Load( stream );
		}

		public XmlDoc( XmlDocument document )
		{
			Document = document;
		}

		public XmlDocument Document { get; private set; }

		/// <summary>Loads a file found in the registered virtual space, else from disk.</summary>
		public static XmlDoc LoadFromVirtualSpace( string file )
		{
			IVirtualSpace space = Context.GetService<IVirtualSpace>();
			IVirtualFile item = space != null ? space.FindItem( file ) : null;
			return item != null ? new XmlDoc( item.Stream ) : new XmlDoc( file );
		}

		public XmlNode AddRoot( string name )
		{
			XmlNode root = Document.CreateElement( name );
			Document.AppendChild( root );
			return root;
		}

		public XmlNode AddNode( XmlNode parent, string name )
		{
			return parent.AppendChild( Document.CreateElement( name ) );
		}

		public void SetAttrib( XmlNode node, string name, string value )
		{
			( (XmlElement)node ).SetAttribute( name, value ?? "" );
		}

		public void SetAttrib<T>( XmlNode node, string name, T value )
		{
			string text = value is float ? ( (float)(object)value ).ToString( "R", CultureInfo.InvariantCulture )
				: value is bool ? ( (bool)(object)value ? "1" : "0" )
				: Convert.ToString( value, CultureInfo.InvariantCulture );
			SetAttrib( node, name, text );
		}

		public string GetAttrib( XmlNode node, string name )
		{
			XmlAttribute attr = node != null && node.Attributes != null ? node.Attributes[name] : null;
			return attr != null ? attr.Value : "";
		}

		public T GetAttrib<T>( XmlNode node, string name )
		{
			return GetAttrib<T>( node, name, default( T ) );
		}

		public T GetAttrib<T>( XmlNode node, string name, T defaultValue )
		{
			XmlAttribute attr = node != null && node.Attributes != null ? node.Attributes[name] : null;
			return attr != null ? Parse<T>( attr.Value ) : defaultValue;
		}

		internal static T Parse<T>( string text )
		{
			Type type = typeof( T );
			if ( type == typeof( bool ) )
				return (T)(object)( text.Trim() == "1" || string.Compare( text.Trim(), "true", true ) == 0 );
			if ( type.IsEnum )
				return (T)Enum.Parse( type, text, true );
			return (T)Convert.ChangeType( text, type, CultureInfo.InvariantCulture );
		}

		/// <summary>The first element of that name in the whole document.</summary>
		public XmlNode Find( string name )
		{
			return Document.GetElementsByTagName( name ).Item( 0 );
		}

		/// <summary>The first element of that name below node.</summary>
		public XmlNode Find( XmlNode node, string name )
		{
			XmlElement element = node as XmlElement;
			return element != null ? element.GetElementsByTagName( name ).Item( 0 ) : null;
		}

		public XmlNode Child( XmlNode node, string name )
		{
			if ( node == null )
				return null;
			for ( XmlNode child = node.FirstChild; child != null; child = child.NextSibling )
				if ( child.NodeType == XmlNodeType.Element && child.Name == name )
					return child;
			return null;
		}

		public XmlNode Sibling( XmlNode node, string name )
		{
			if ( node == null )
				return null;
			for ( XmlNode next = node.NextSibling; next != null; next = next.NextSibling )
				if ( next.NodeType == XmlNodeType.Element && next.Name == name )
					return next;
			return null;
		}

		/// <summary>The first child element of node, whatever its name.</summary>
		public XmlNode Child( XmlNode node )
		{
			if ( node == null )
				return null;
			for ( XmlNode child = node.FirstChild; child != null; child = child.NextSibling )
				if ( child.NodeType == XmlNodeType.Element )
					return child;
			return null;
		}

		/// <summary>The next sibling element of node, whatever its name.</summary>
		public XmlNode Sibling( XmlNode node )
		{
			if ( node == null )
				return null;
			for ( XmlNode next = node.NextSibling; next != null; next = next.NextSibling )
				if ( next.NodeType == XmlNodeType.Element )
					return next;
			return null;
		}

		public string GetText( XmlNode node )
		{
			return node != null ? node.InnerText : null;
		}

		/// <summary>The text of node's first child element of that name, or null.</summary>
		public string GetText( XmlNode node, string child )
		{
			return GetText( Child( node, child ) );
		}

		public void Remove( XmlNode node )
		{
			node.ParentNode.RemoveChild( node );
		}

		public void Save( string file )
		{
			Document.Save( file );
		}
	}
}
