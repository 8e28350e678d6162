using System;

namespace Telterex.Framework
{
	/// <summary>The file dialog filter of a document type, e.g. "Xml (*.xml)|*.xml".</summary>
	[AttributeUsage( AttributeTargets.All )]
	public class FilterAttribute : Attribute
	{
		public FilterAttribute( string filter )
		{
			Filter = filter;
		}

		public string Filter { get; private set; }
	}
}
