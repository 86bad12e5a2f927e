// Stands in for Telerik UI for WPF: a pager that slices Source into PagedSource by PageSize,
// with buttons to move between the pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class PageIndexChangedEventArgs : EventArgs
    {
        public PageIndexChangedEventArgs(int newPageIndex)
        {
            NewPageIndex = newPageIndex;
        }

        public int NewPageIndex { get; private set; }
    }

    public class RadDataPager : StackPanel
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source",
            typeof(IEnumerable),
            typeof(RadDataPager),
            new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty PagedSourceProperty = DependencyProperty.Register("PagedSource",
            typeof(IEnumerable),
            typeof(RadDataPager),
            new PropertyMetadata(null));

        private readonly TextBlock pageText = new TextBlock { Margin = new Thickness(8, 0, 8, 0), VerticalAlignment = VerticalAlignment.Center };
        private IList<object> items = new List<object>();
        private int pageIndex;
        private int pageSize = 10;

        public RadDataPager()
        {
            Orientation = Orientation.Horizontal;
            HorizontalAlignment = HorizontalAlignment.Center;
            var previous = new Button { Content = "<", Padding = new Thickness(8, 2, 8, 2) };
            previous.Click += (sender, e) =>
            {
                if (pageIndex > 0)
                    MoveToPage(pageIndex - 1);
            };
            var next = new Button { Content = ">", Padding = new Thickness(8, 2, 8, 2) };
            next.Click += (sender, e) =>
            {
                if (pageIndex < PageCount - 1)
                    MoveToPage(pageIndex + 1);
            };
            Children.Add(previous);
            Children.Add(pageText);
            Children.Add(next);
        }

        public event EventHandler<PageIndexChangedEventArgs> PageIndexChanged;

        public IEnumerable Source
        {
            get { return (IEnumerable)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public IEnumerable PagedSource
        {
            get { return (IEnumerable)GetValue(PagedSourceProperty); }
            private set { SetValue(PagedSourceProperty, value); }
        }

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = Math.Max(1, value); }
        }

        /// <summary>
        /// Only held here: in Telerik this property picks which pager buttons show, but this stub
        /// always shows the same two buttons and the page text.
        /// </summary>
        public string DisplayMode { get; set; }

        private int PageCount
        {
            get { return Math.Max(1, (items.Count + pageSize - 1) / pageSize); }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pager = (RadDataPager)d;
            var source = e.NewValue as IEnumerable;
            pager.items = source == null ? new List<object>() : source.Cast<object>().ToList();
            pager.MoveToPage(0);
        }

        private void MoveToPage(int index)
        {
            pageIndex = index;
            PagedSource = items.Skip(pageIndex * pageSize).Take(pageSize).ToList();
            pageText.Text = string.Format("{0} / {1}", pageIndex + 1, PageCount);
            var handler = PageIndexChanged;
            if (handler != null)
                handler(this, new PageIndexChangedEventArgs(pageIndex));
        }
    }
}
