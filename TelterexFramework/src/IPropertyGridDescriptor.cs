using System.Windows.Forms;

namespace Telterex.Framework
{
	/// <summary>An object that fills a property grid itself and hears the edits made in it.</summary>
	public interface IPropertyGridDescriptor
	{
		void OnEnterDescriptor( PropertyGrid propertyGrid );
		void OnPropertyChanged( PropertyGrid propertyGrid, PropertyValueChangedEventArgs e );
	}
}
