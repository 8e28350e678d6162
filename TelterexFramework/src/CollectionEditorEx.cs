using System;
using System.ComponentModel.Design;

namespace Telterex.Framework
{
	/// <summary>The collection editor for List&lt;T&gt; properties; items are made with T's parameterless constructor.</summary>
	public class CollectionEditorEx : CollectionEditor
	{
		public CollectionEditorEx( Type type ) : base( type )
		{
		}

		protected override object CreateInstance( Type itemType )
		{
			return itemType.IsValueType ? Activator.CreateInstance( itemType ) : base.CreateInstance( itemType );
		}
	}
}
