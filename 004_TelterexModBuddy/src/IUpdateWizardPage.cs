/*
 * Describes a wizard page: its heading texts, the control it shows, and navigation flags that
 * raise change notifications.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Telterex.ModBuddy
{
    public interface IUpdateWizardPage : INotifyPropertyChanged
    {
        string Title { get; }
        string Description { get; }
        UserControl Panel { get; }
        bool CanGoNext { get; }
        bool CanGoBack { get; }
    }
}
