using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A PropertyGrid that shows only the properties whose name, display name or category holds
	/// Filter (ignoring case), and lets none be edited while ReadOnly is set.
	/// </summary>
	public class PropertyGridEx : PropertyGrid
	{
		string filter = "";
		bool readOnly;
		bool wrapping;

		[DefaultValue( "" )]
		public string Filter
		{
			get { return filter; }
			set { filter = value ?? ""; Wrap(); }
		}

		[DefaultValue( false )]
		public bool ReadOnly
		{
			get { return readOnly; }
			set { readOnly = value; Wrap(); }
		}

		readonly List<object> pushed = new List<object>();

		/// <summary>Starts a new selection: PushSelected adds each object, EndSelected shows them all.</summary>
		public void BeginSelected()
		{
			pushed.Clear();
		}

		public void PushSelected( object selected )
		{
			pushed.Add( selected );
		}

		public void EndSelected()
		{
			SelectedObjects = pushed.ToArray();
			pushed.Clear();
		}

		protected override void OnSelectedObjectsChanged( EventArgs e )
		{
			if ( !wrapping )
				Wrap();
			base.OnSelectedObjectsChanged( e );
		}

		void Wrap()
		{
			View view = SelectedObject as View;
			object target = view != null ? view.Target : SelectedObject;
			if ( target == null )
				return;
			wrapping = true;
			SelectedObject = filter.Length == 0 && !readOnly ? target : new View( target, filter, readOnly );
			wrapping = false;
		}

		class View : CustomTypeDescriptor
		{
			readonly string filter;
			readonly bool readOnly;

			public View( object target, string filter, bool readOnly )
				: base( TypeDescriptor.GetProvider( target ).GetTypeDescriptor( target ) )
			{
				Target = target;
				this.filter = filter;
				this.readOnly = readOnly;
			}

			public object Target { get; private set; }

			public override PropertyDescriptorCollection GetProperties()
			{
				return GetProperties( null );
			}

			public override PropertyDescriptorCollection GetProperties( Attribute[] attributes )
			{
				List<PropertyDescriptor> shown = new List<PropertyDescriptor>();
				foreach ( PropertyDescriptor property in TypeDescriptor.GetProperties( Target, attributes ) )
				{
					if ( filter.Length > 0 && !Matches( property.Name ) && !Matches( property.DisplayName ) && !Matches( property.Category ) )
						continue;
					shown.Add( readOnly ? new ReadOnlyProperty( property ) : property );
				}
				return new PropertyDescriptorCollection( shown.ToArray() );
			}

			public override object GetPropertyOwner( PropertyDescriptor pd )
			{
				return Target;
			}

			bool Matches( string text )
			{
				return text != null && text.IndexOf( filter, StringComparison.OrdinalIgnoreCase ) >= 0;
			}
		}

		class ReadOnlyProperty : PropertyDescriptor
		{
			readonly PropertyDescriptor inner;

			public ReadOnlyProperty( PropertyDescriptor inner ) : base( inner )
			{
				this.inner = inner;
			}

			public override bool IsReadOnly { get { return true; } }
			public override Type ComponentType { get { return inner.ComponentType; } }
			public override Type PropertyType { get { return inner.PropertyType; } }
			public override bool CanResetValue( object component ) { return false; }
			public override object GetValue( object component ) { return inner.GetValue( component ); }
			public override void ResetValue( object component ) { }
			public override void SetValue( object component, object value ) { }
			public override bool ShouldSerializeValue( object component ) { return inner.ShouldSerializeValue( component ); }
		}
	}
}
