/*
 * Walks the WPF visual tree through VisualTreeHelper: two depth-first searches for a descendant of
 * a given type, one also matching Name, a climb to the topmost visual ancestor, and a test for the
 * Ctrl flag in drag-and-drop key states.
 */
using System.Windows;
using System.Windows.Media;

namespace Intel.Wireless.ConnectCenter.Common
{
    public static class WPFHelpers
    {
        public static T FindChildByTypeAndName<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                T typedChild = child as T;
                // Only children that are not T are searched further down; a T child with a
                // different name is not descended into.
                if (typedChild == null)
                {
                    foundChild = FindChildByTypeAndName<T>(child, childName);
                    if (foundChild != null)
                        break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
            }

            return foundChild;
        }

        public static T FindChildByType<T>(DependencyObject parent) where T : DependencyObject
        {
            // Pre-order depth-first: each child is tested before its own subtree, so in a panel
            // holding two buttons the first button is returned even if another button sits inside
            // it.
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var dependencyObject = VisualTreeHelper.GetChild(parent, i);

                if (dependencyObject != null && dependencyObject is T)
                {
                    return (T)dependencyObject;
                }

                var result = FindChildByType<T>(dependencyObject);
                if (result != null)
                {
                    return result;
                }

            }
            return null;
        }

        public static DependencyObject GetTopControl(DependencyObject control)
        {
            DependencyObject parent, current;
            current = control;
            parent = null;
            // Ends holding the last non-null parent, the visual root; if control has no visual
            // parent the loop never runs and null is returned rather than control.
            while ((current = VisualTreeHelper.GetParent(current)) != null)
            {
                parent = current;
            }
            return parent;
        }

        public static bool IsCtrlKeyPressed(DragDropKeyStates keyStates)
        {
            // Tests the ControlKey bit, so Ctrl counts as pressed even when other keys or mouse
            // buttons are set too.
            if ((keyStates & DragDropKeyStates.ControlKey) > 0)
            {
                return true;
            }

            return false;
        }
    }
}
