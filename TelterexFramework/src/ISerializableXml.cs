using System.Xml;

namespace Telterex.Framework
{
	/// <summary>An object that reads and writes itself as attributes of an XML element.</summary>
	public interface ISerializableXml
	{
		void Load( XmlDoc doc, XmlNode node );
		void Save( XmlDoc doc, XmlNode node );
	}
}
