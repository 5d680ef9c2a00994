using System;
using System.Linq;


using System.Windows;

using System.Windows.Media;

using MahApps.Metro.Controls;
using Galvevik.ViewModels;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Galvevik.Controls
{
    /// <summary>
    /// Interaction logic for MenuTiles.xaml
    /// </summary>
    public partial class MaMenu : UserControl
    {

        /// <summary>
        /// Carries the name, title and description of the tile that was just selected, so handlers
        /// need not look the tile up.
        /// </summary>
        public class MenuEventArgs : EventArgs
        {
            public string name, title, description;

            public MenuEventArgs(string name, string title, string description)
            {
                this.name = name;
                this.title = title;
                this.description = description;
            }
        }

        /// <summary>
        /// Raised only when a tile is actually selected; not raised when the click is handed to the
        /// save dialog instead.
        /// </summary>
        public event EventHandler<MenuEventArgs> MenuItemChanged;
        private SolidColorBrush flashBackground = new SolidColorBrush();
        
        /// <summary>
        /// Name of the last selected tile, empty until the first selection; OnClick compares the
        /// clicked tile against it.
        /// </summary>
        public string CurrentMenu = "";
        public bool MenuRestartRequired = false;
        
        public MaMenu()
        {
            InitializeComponent();
        }

        public void EnableMenu(string name, bool state)
        {
            // Every child is cast to MaTile, so mnuMain must only hold tiles added through
            // AddMenu; any other element throws InvalidCastException. Tiles sharing a name are all
            // affected.
            foreach (Controls.MaTile item in mnuMain.Children)
            {
                if (item.Name == name) item.IsEnabled = state;
            }
        }

        public void Refresh()
        {
            foreach (Controls.MaTile item in mnuMain.Children)
            {
                // Brushes are compared by reference: a tile counts as selected only when its
                // Background is the very AccentColorBrush resource instance.
                if (item.Background == (SolidColorBrush)Application.Current.Resources["AccentColorBrush"]) item.Selected = true;
                else item.Selected = false;
            }
        }

        public void ShowMenu(string name, bool state)
        {
            foreach (Controls.MaTile item in mnuMain.Children)
            {
                if (item.Name == name) item.Visibility = state ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        public void SelectMenu(string name)
        {
            foreach (Controls.MaTile item in mnuMain.Children)
            {
                // The named tile fades to the accent brush and every other tile fades to
                // THEME_MENUBACK; an unknown name fades all tiles out.
                if (item.Name == name) item.FadeInTile((SolidColorBrush)Application.Current.Resources["AccentColorBrush"]);
                else item.FadeOutTile((SolidColorBrush)Application.Current.Resources["THEME_MENUBACK"]);
            }
        }

        public void AddMenu(string name, string data, string menutitle, string menudescription, bool visible = true)
        {
            // Create a menu item
            var item = new MaTile(name)
            {
                // SO tile the name gets from the constructor
                Selected = false,
                // We use this to show to user
                MenuTitle = menutitle,
                MenuDescription = menudescription,
            };

            // Add the menu to the start panel, this could be enhanced to allow setting a z-index
            mnuMain.Children.Add(item);
            // Assign the events, Click, MouseOver
            item.Click += OnClick;
            // Make sure visibility is set to true
            item.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
        #region Event Trap Code

        /// <summary>
        /// Event Called when user clicks a menu item
        /// </summary>
        private void OnClick(object sender, RoutedEventArgs e)
        {
            // Make sure current menu is not different (if it is we are running a check to see if we wish to save the algorithm.
            if (Application.Current.MainWindow == null) return;
            // In the Algorithm or Sequences state, clicking a different tile goes to
            // ShowSaveAlgorithmSaveDialog with that tile, and selection, CurrentMenu and
            // MenuItemChanged stay untouched here. Clicking the current tile falls through and
            // reselects it.
            if (((((MainViewModel)Application.Current.MainWindow.DataContext).FormState == MainViewModel.MenuState.Algorithm) ||
            ((MainViewModel)Application.Current.MainWindow.DataContext).FormState == MainViewModel.MenuState.Sequences) &&
            (CurrentMenu != ((MaTile)sender).Name))
            {
                // if we are on algorithm then we save
                ((MainViewModel)Application.Current.MainWindow.DataContext).ShowSaveAlgorithmSaveDialog((MaTile)sender);
        }
        else
        {
            // Select the tile and fade menu
            SelectMenu(((MaTile)sender).Name);

            // Store current menu
            ((MainViewModel)Application.Current.MainWindow.DataContext).CurrentMenu = CurrentMenu = ((MaTile)sender).Name;
            // Raised after CurrentMenu is stored on both the control and the view model, so
            // handlers already see the new value.
            if (MenuItemChanged != null) MenuItemChanged(this,
                                             new MenuEventArgs(
                                                 ((MaTile)sender).Name,
                                                 ((MaTile)sender).MenuTitle,
                                                 ((MaTile)sender).MenuDescription
                                                 ));
        }
    }

    #endregion
    }
}
