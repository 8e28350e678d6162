using System.Xml;

namespace Telterex.Framework
{
	/// <summary>The configuration of the project the tools work on, handed over as XML.</summary>
	public class ProjectConfig
	{
		XmlDocument document;

		public void Init( XmlDocument doc )
		{
			document = doc;
		}
	}
}
