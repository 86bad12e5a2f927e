// Stands in for Telerik UI for WPF: the controls that add nothing to the WPF control they
// derive from, and the theme, which is only held.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadOutlookBar : TabControl
    {
    }

    public class RadOutlookBarItem : TabItem
    {
    }

    public class RadComboBox : ComboBox
    {
    }

    public class RadComboBoxItem : ComboBoxItem
    {
    }

    public class RadButton : Button
    {
    }

    public class RadProgressBar : ProgressBar
    {
    }

    public class RadWindow : Window
    {
    }

    public class Office_SilverTheme
    {
    }

    public static class StyleManager
    {
        public static object ApplicationTheme { get; set; }
    }

    public static class ParentOfTypeExtensions
    {
        /// <summary>
        /// The nearest ancestor of the given type in the visual tree, or null.
        /// </summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            var parent = element == null ? null : VisualTreeHelper.GetParent(element);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return (T)parent;
        }
    }
}
