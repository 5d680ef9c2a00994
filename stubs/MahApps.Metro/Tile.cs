// Stand-in for MahApps.Metro's Tile (package MahApps.Metro, not served here): a plain Button with
// the tile's caption and count font size.
using System.Windows.Controls;

namespace MahApps.Metro.Controls
{
    public class Tile : Button
    {
        public string Title { get; set; }

        public double CountFontSize { get; set; }
    }
}
