/*
 * A MahApps Tile used as a menu entry whose Background colour fades over half a second. It fades
 * towards the accent brush when it is the view model's CurrentMenu or is selected, towards
 * HighlightBrush on hover, and back to THEME_MENUBACK when the mouse leaves. Each tile has its own
 * name scope, where its flash brush is registered as "flash" plus its name, and its storyboards
 * use the key "ColorTo" plus its name. The view model is read from the main window when the tile
 * is created, so that window must already exist with a MainViewModel as DataContext.
 */
using System;

using System.Windows;

using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Input;

using Galvevik.ViewModels;
using System.Windows.Threading;

using MahApps.Metro.Controls;

namespace Galvevik.Controls
{
    /// <summary>
    /// Interaction logic for MaTile.xaml
    /// </summary>
    public partial class MaTile : Tile
    {
        private SolidColorBrush flashBrush = new SolidColorBrush();
        /// <summary>
        /// Field initializers run before the constructor body, so creating a tile throws unless
        /// Application.Current.MainWindow is set and its DataContext is a MainViewModel.
        /// </summary>
        private MainViewModel vm = (MainViewModel)Application.Current.MainWindow.DataContext;
        private bool selected;
        private string title, description;

        static MaTile()
        {
        }

        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                selected = value;
            }
        }

        public string MenuTitle
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        public string MenuDescription
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public MaTile(string name)
        {
            VerticalContentAlignment = VerticalAlignment.Center;
            FontFamily = new FontFamily("Open Sans");
            // A scope of its own lets RegisterName below succeed on this tile and keeps "flash"
            // names from clashing between tiles.
            NameScope.SetNameScope(this, new NameScope());
            Height = 24;
            // The Name setter rejects strings that are not valid element names (for example a
            // leading digit), and the same string also builds the registered brush name and
            // storyboard keys.
            Name = name;
            Tag = name;
            Selected = false;
            Margin = new Thickness(5);
            flashBrush.Color = (Color)FindResource("AccentColor");
            // The fades animate the Background's colour, so the tile starts with a brush of its own.
            Background = new SolidColorBrush(((SolidColorBrush)FindResource("THEME_MENUBACK")).Color);
            Title = "Title";
            RegisterName("flash" + name, flashBrush);
            VerticalAlignment = VerticalAlignment.Center;

            Width = 120;
            CountFontSize = 10;
            Foreground = flashBrush;
            Foreground = vm.THEME_MENUFORE;
            MouseLeave += MaTile_MouseLeave;
            MouseEnter += MaTile_MouseEnter;
        }

        void MaTile_MouseLeave(object sender, MouseEventArgs e)
        {
            // While the left button is held, hover changes start no fade, so pressing and dragging
            // over tiles leaves their colours alone.
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;

            //If I am clicked
            if (Name == ((MainViewModel)Application.Current.MainWindow.DataContext).CurrentMenu)
                FadeOutTile((SolidColorBrush)Application.Current.Resources["AccentColorBrush"]);
            else
                FadeOutTile((SolidColorBrush)Application.Current.Resources["THEME_MENUBACK"]);
        }

        /// <summary>
        /// Fade content out
        /// </summary>
        public void FadeOutTile(SolidColorBrush toColor)
        {
            // Both helper calls use the key "ColorTo" plus Name; Begin(this) starts the storyboard
            // with this tile as its root, so names in it are looked up in the tile's own scope.
            var fadePack = new FadePackage(true, true, true);
            Storyboard sb;

            Duration fadeInThenOut = new Duration(TimeSpan.FromSeconds(0.5));

            // This is another way to get the same object, we can use it to cancel the original in the onCompleted event

            sb = Animations._CannedStoryboard("ColorTo" + Name, toColor, null, fadeInThenOut);
            Animations._ColorLoadedStoryBoard(StoryboardType.ColorTo, (SolidColorBrush)Application.Current.MainWindow.FindResource("AccentColorBrush"), toColor,
                fadeInThenOut, (Storyboard)Resources["ColorTo" + Name], fadePack);

            sb.Begin(this);
        }

        void MaTile_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Mouse.LeftButton == MouseButtonState.Pressed) return;

            //If I am clicked
            if (Name == ((MainViewModel)Application.Current.MainWindow.DataContext).CurrentMenu)
                FadeInTile((SolidColorBrush)Application.Current.Resources["AccentColorBrush"]);
            else
                FadeInTile((SolidColorBrush)Application.Current.Resources["HighlightBrush"]);
        }

        /// <summary>
        /// Follows the same steps as FadeOutTile; only the target colours passed by callers differ.
        /// </summary>
        public void FadeInTile(SolidColorBrush toColor)
        {
            var fadePack = new FadePackage(true, true, true);
            Storyboard sb;

            // Fade text in 


            Duration fadeInThenOut = new Duration(TimeSpan.FromSeconds(0.5));

            sb = Animations._CannedStoryboard("ColorTo" + Name, toColor, null, fadeInThenOut);
            Animations._ColorLoadedStoryBoard(StoryboardType.ColorTo, (SolidColorBrush)Application.Current.MainWindow.FindResource("AccentColorBrush"), toColor,
                fadeInThenOut, (Storyboard)Resources["ColorTo" + Name], fadePack);

            sb.Begin(this);

        }
    }
}
