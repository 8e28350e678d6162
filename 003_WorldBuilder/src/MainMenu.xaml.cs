/*
 * Turns the three menu button clicks into OptionSelected calls that carry the matching
 * MainMenuScreen.Option value: NewMap, LoadMap or Mods.
 */
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.Windows.Threading;

namespace WorldBuilder
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : UserControl
    {
        /// <summary>
        /// Each click handler invokes this directly, so a listener must be attached before any
        /// button is clicked.
        /// </summary>
        public event MainMenuScreen.OptionSelectedListener OptionSelected;

        public MainMenu()
        {
            InitializeComponent();
        }

        private void NewMap_Click(object sender, RoutedEventArgs e)
        {
            OptionSelected(MainMenuScreen.Option.NewMap);
        }

        private void LoadMap_Click(object sender, RoutedEventArgs e)
        {
            OptionSelected(MainMenuScreen.Option.LoadMap);
        }

        private void Mods_Click(object sender, RoutedEventArgs e)
        {
            OptionSelected(MainMenuScreen.Option.Mods);
        }
    }
}
