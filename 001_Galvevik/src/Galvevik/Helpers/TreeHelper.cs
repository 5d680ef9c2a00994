using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Galvevik
{
    internal static class TreeHelper
    {
        /// <summary>
        /// Depth-first search below parent for a child of type T; a null childName takes the first
        /// child of that type, otherwise its Name must match. Returns null when none is found.
        /// </summary>
        internal static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null) return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found && (childName == null || (child as FrameworkElement)?.Name == childName))
                    return found;
                T below = FindChild<T>(child, childName);
                if (below != null) return below;
            }
            return null;
        }

        /// <summary>
        /// The direct children of parent, from the logical tree unless forceUsingTheVisualTreeHelper
        /// is set or parent is a Visual. Enumerated lazily; a null parent gives none.
        /// </summary>
        internal static IEnumerable<DependencyObject> GetChildObjects(DependencyObject parent, bool forceUsingTheVisualTreeHelper)
        {
            if (parent == null) yield break;
            if (forceUsingTheVisualTreeHelper || parent is Visual)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
                    yield return VisualTreeHelper.GetChild(parent, i);
            }
            else
            {
                foreach (object child in LogicalTreeHelper.GetChildren(parent))
                    if (child is DependencyObject dependencyObject) yield return dependencyObject;
            }
        }
    }
}
