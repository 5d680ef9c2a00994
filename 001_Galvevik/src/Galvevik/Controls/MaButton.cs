/*
 * A Button subclass, sealed and internal to this assembly, with no members of its own.
 */
using System.Windows.Controls;

namespace Galvevik.Controls
{
    internal sealed class MaButton : Button
    {
        public MaButton()
        {
        }
    }
}
