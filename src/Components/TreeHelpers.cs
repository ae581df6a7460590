/*
 * Extension methods that walk up the visual tree from an element, yielding each FrameworkElement
 * parent in turn, nearest first.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace PriroRel.Components
{
    static class TreeHelpers
    {
        public static IEnumerable<FrameworkElement> GetVisualAncestors(this FrameworkElement node)
        {
            FrameworkElement parent = node.GetVisualParent();
            while (parent != null)
            {
                yield return parent;
                parent = parent.GetVisualParent();
            }
        }

        public static FrameworkElement GetVisualParent(this FrameworkElement node)
        {
            // The as-cast turns a parent that is not a FrameworkElement into null, and that null
            // ends the ancestor walk.
            return VisualTreeHelper.GetParent(node) as FrameworkElement;
        }
    }
}
