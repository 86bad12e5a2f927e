// Stands in for Telerik UI for WPF: a DataGrid that groups its rows by its group descriptors,
// expands the groups as AutoExpandGroups says, and puts each cell's content in a GridViewCell.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Items is the grid's own, so the XAML content of the grid goes to its columns.
    /// </summary>
    [ContentProperty("Columns")]
    public class RadGridView : DataGrid
    {
        public static readonly DependencyProperty AutoExpandGroupsProperty = DependencyProperty.Register("AutoExpandGroups",
            typeof(bool),
            typeof(RadGridView),
            new PropertyMetadata(false));

        private readonly ObservableCollection<GroupDescriptor> groupDescriptors = new ObservableCollection<GroupDescriptor>();

        public RadGridView()
        {
            groupDescriptors.CollectionChanged += OnGroupDescriptorsChanged;
            GroupStyle.Add(CreateGroupStyle());
        }

        public bool AutoExpandGroups
        {
            get { return (bool)GetValue(AutoExpandGroupsProperty); }
            set { SetValue(AutoExpandGroupsProperty, value); }
        }

        /// <summary>
        /// Only held here: Telerik shows a panel for dragging columns into groups when this is
        /// true, but this stub never draws one.
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public ObservableCollection<GroupDescriptor> GroupDescriptors
        {
            get { return groupDescriptors; }
        }

        public new GridViewItemCollection Items
        {
            get { return new GridViewItemCollection(base.Items); }
        }

        private void OnGroupDescriptorsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            base.Items.GroupDescriptions.Clear();
            foreach (var descriptor in groupDescriptors)
            {
                base.Items.GroupDescriptions.Add(new PropertyGroupDescription(descriptor.Member));
            }
        }

        private static GroupStyle CreateGroupStyle()
        {
            var expander = new FrameworkElementFactory(typeof(Expander));
            expander.SetBinding(HeaderedContentControl.HeaderProperty, new Binding("Name"));
            expander.SetBinding(Expander.IsExpandedProperty, new Binding("AutoExpandGroups") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(RadGridView), 1), Mode = BindingMode.OneWay });
            expander.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            var containerStyle = new Style(typeof(GroupItem));
            containerStyle.Setters.Add(new Setter(Control.TemplateProperty, new ControlTemplate(typeof(GroupItem)) { VisualTree = expander }));
            return new GroupStyle { ContainerStyle = containerStyle };
        }
    }

    /// <summary>
    /// The rows that the grid shows, by group.
    /// </summary>
    public class GridViewItemCollection
    {
        private readonly ItemCollection items;

        internal GridViewItemCollection(ItemCollection items)
        {
            this.items = items;
        }

        public IEnumerable<QueryableCollectionViewGroup> Groups
        {
            get
            {
                if (items.Groups == null)
                    return Enumerable.Empty<QueryableCollectionViewGroup>();
                return items.Groups.Cast<CollectionViewGroup>().Select(group => new QueryableCollectionViewGroup(group.Items)).ToList();
            }
        }
    }

    public class GridViewDataColumn : DataGridBoundColumn
    {
        public BindingBase DataMemberBinding
        {
            get { return Binding; }
            set { Binding = value; }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var text = new TextBlock { Margin = new Thickness(2, 0, 2, 0) };
            BindingOperations.SetBinding(text, TextBlock.TextProperty, Binding);
            return new GridViewCell { Content = text };
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return GenerateElement(cell, dataItem);
        }
    }

    public class GridViewColumn : DataGridTemplateColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return new GridViewCell { Content = base.GenerateElement(cell, dataItem) };
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>
    /// Holds a cell's content; its DataContext is the cell's row.
    /// </summary>
    public class GridViewCell : ContentControl
    {
        public GridViewCell()
        {
            Background = Brushes.Transparent;
        }
    }
}

namespace Telerik.Windows.Data
{
    /// <summary>
    /// Only Member is kept. Telerik's group descriptor also carries a sort direction and display
    /// content, which this stub lacks.
    /// </summary>
    public class GroupDescriptor
    {
        public string Member { get; set; }
    }

    public class QueryableCollectionViewGroup
    {
        internal QueryableCollectionViewGroup(ReadOnlyObservableCollection<object> items)
        {
            Items = items;
        }

        public ReadOnlyObservableCollection<object> Items { get; private set; }
    }
}
