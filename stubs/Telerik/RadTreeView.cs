// Stands in for Telerik UI for WPF: a tree whose items show an image beside the header and
// raise Selected and Click with RadRoutedEventArgs.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class RadTreeView : TreeView
    {
    }

    public class RadTreeViewItem : TreeViewItem
    {
        public static readonly DependencyProperty DefaultImageSrcProperty = DependencyProperty.Register("DefaultImageSrc",
            typeof(ImageSource),
            typeof(RadTreeViewItem),
            new PropertyMetadata(null));

        private static readonly DataTemplate ImageHeaderTemplate = CreateImageHeaderTemplate();

        public RadTreeViewItem()
        {
            HeaderTemplate = ImageHeaderTemplate;
        }

        public new event EventHandler<RadRoutedEventArgs> Selected;

        public event EventHandler<RadRoutedEventArgs> Click;

        public ImageSource DefaultImageSrc
        {
            get { return (ImageSource)GetValue(DefaultImageSrcProperty); }
            set { SetValue(DefaultImageSrcProperty, value); }
        }

        protected override void OnSelected(RoutedEventArgs e)
        {
            base.OnSelected(e);
            var handler = Selected;
            if (handler != null)
                handler(this, new RadRoutedEventArgs(e.RoutedEvent, this));
        }

        /// <summary>
        /// A press that an inner item or the expander has handled already is not this item's click.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            var handled = e.Handled;
            base.OnMouseLeftButtonDown(e);
            var handler = Click;
            if (!handled && handler != null)
                handler(this, new RadRoutedEventArgs(e.RoutedEvent, this));
        }

        /// <summary>
        /// The image shows whatever the item's state; this stub has no selected or expanded image
        /// as Telerik's item has.
        /// </summary>
        private static DataTemplate CreateImageHeaderTemplate()
        {
            var image = new FrameworkElementFactory(typeof(Image));
            image.SetBinding(Image.SourceProperty, new Binding("DefaultImageSrc") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadTreeViewItem), 1) });
            image.SetValue(FrameworkElement.MarginProperty, new Thickness(0, 0, 4, 0));
            var header = new FrameworkElementFactory(typeof(ContentPresenter));
            header.SetBinding(ContentPresenter.ContentProperty, new Binding());
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            panel.AppendChild(image);
            panel.AppendChild(header);
            var template = new DataTemplate { VisualTree = panel };
            template.Seal();
            return template;
        }
    }
}
