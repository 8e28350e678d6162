/*
 * Filters and locks properties by replacing each selected object with a View, a type descriptor
 * that lists only matching properties and, while ReadOnly is set, wraps each in ReadOnlyProperty.
 * Setting Filter or ReadOnly, or choosing a new selection, wraps the selection again. After each
 * selection, edit or Refresh, the values of the unwrapped targets are recorded so that
 * OnPropertyValueChanged can report the earlier value. A selection can also be built in steps with
 * BeginSelected, PushSelected and EndSelected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>
	/// A PropertyGrid that shows only the properties whose name, display name or category holds
	/// Filter (ignoring case), and lets none be edited while ReadOnly is set. ServiceProvider
	/// answers the services its editors ask for.
	/// </summary>
	public class PropertyGridEx : PropertyGrid
	{
		string filter = "";
		bool readOnly;
		/// <summary>
		/// Wrap assigns SelectedObjects, which runs OnSelectedObjectsChanged again; this flag keeps
		/// that nested call from wrapping a second time.
		/// </summary>
		bool wrapping;
		/// <summary>
		/// Keyed by property name; each list holds one value per selected object that has the
		/// property, in selection order.
		/// </summary>
		readonly Dictionary<string, List<object>> oldValues = new Dictionary<string, List<object>>();

		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public IServiceProvider ServiceProvider { get; set; }

		protected override object GetService( Type service )
		{
			// The provider's answer wins, and the base grid answers only when there is no provider
			// or it returns null.
			object answer = ServiceProvider != null ? ServiceProvider.GetService( service ) : null;
			return answer ?? base.GetService( service );
		}

		[DefaultValue( "" )]
		public string Filter
		{
			get { return filter; }
			// A null filter is stored as "", so the Length checks and Matches never see null.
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
			// When this call is not nested inside Wrap, the nested call has already recorded the
			// values and run the base handler, and both steps run again here.
			if ( !wrapping )
				Wrap();
			RememberValues();
			base.OnSelectedObjectsChanged( e );
		}

		/// <summary>
		/// Reports as OldValue the value the property had when the selection was made or last
		/// changed or refreshed (Mono's grid reports the new value); with several objects selected,
		/// a List&lt;object&gt; of each one's value, in the order of the selection.
		/// </summary>
		protected override void OnPropertyValueChanged( PropertyValueChangedEventArgs e )
		{
			List<object> old;
			// With one object selected, OldValue is its value; with two whose Width was 10 and 20,
			// OldValue is a list holding 10 and 20.
			if ( e.ChangedItem?.PropertyDescriptor != null && oldValues.TryGetValue( e.ChangedItem.PropertyDescriptor.Name, out old ) )
				e = new PropertyValueChangedEventArgs( e.ChangedItem, old.Count == 1 ? old[0] : old );
			// Takes a new snapshot, so the next edit reports the value set by this one.
			RememberValues();
			base.OnPropertyValueChanged( e );
		}

		public override void Refresh()
		{
			RememberValues();
			base.Refresh();
		}

		void RememberValues()
		{
			oldValues.Clear();
			object[] selected = SelectedObjects;
			// For an empty selection, or one whose first item is null, nothing is recorded, and
			// edits pass their event arguments through unchanged.
			if ( selected == null || selected.Length == 0 || selected[0] == null )
				return;
			foreach ( object item in selected )
			{
				// Reads from the unwrapped target, so properties that the filter hides are
				// recorded too.
				object target = item is View ? ( (View)item ).Target : item;
				foreach ( PropertyDescriptor property in TypeDescriptor.GetProperties( target ) )
				{
					if ( !oldValues.ContainsKey( property.Name ) )
						oldValues[property.Name] = new List<object>();
					oldValues[property.Name].Add( property.GetValue( target ) );
				}
			}
		}

		void Wrap()
		{
			object[] selected = SelectedObjects;
			if ( selected == null || selected.Length == 0 || selected[0] == null )
				return;
			wrapping = true;
			SelectedObjects = Array.ConvertAll( selected, item =>
			{
				// Unwraps first, so wrapping again never nests one View in another; an empty
				// filter with ReadOnly off restores the plain objects.
				object target = item is View ? ( (View)item ).Target : item;
				return filter.Length == 0 && !readOnly ? target : new View( target, filter, readOnly );
			} );
			wrapping = false;
		}

		class View : CustomTypeDescriptor
		{
			readonly string filter;
			readonly bool readOnly;

			/// <summary>
			/// Takes the target's own descriptor as the parent, so every member this class leaves
			/// alone answers as the target would.
			/// </summary>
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
					// Keeps a property when any of its name, display name or category holds the
					// filter; "col" keeps BackColor.
					if ( filter.Length > 0 && !Matches( property.Name ) && !Matches( property.DisplayName ) && !Matches( property.Category ) )
						continue;
					shown.Add( readOnly ? new ReadOnlyProperty( property ) : property );
				}
				return new PropertyDescriptorCollection( shown.ToArray() );
			}

			/// <summary>
			/// Gives the grid the real object, so properties are read and written on the target
			/// rather than on the View.
			/// </summary>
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
			/// <summary>
			/// Writes and resets are dropped, so the target stays unchanged even when a caller
			/// ignores IsReadOnly.
			/// </summary>
			public override void SetValue( object component, object value ) { }
			public override bool ShouldSerializeValue( object component ) { return inner.ShouldSerializeValue( component ); }
		}
	}
}
