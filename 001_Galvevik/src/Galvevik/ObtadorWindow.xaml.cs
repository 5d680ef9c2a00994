/*
 * Code-behind for a resource dictionary, holding a private mouse-down flag and an empty
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Galvevik
{
    public partial class ObtadorWindow : ResourceDictionary
    {
        private bool mouseDown;

        public ObtadorWindow()
        {
        }
    }
}
