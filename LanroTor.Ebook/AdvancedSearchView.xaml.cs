#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using LanroTor.Data;
using LanroTor.Data.Model;
using LanroTor.Data.Repository;
using FieldType = LanroTor.Data.Model.FieldType;

#endregion

namespace LanroTor.Ebook
{
    public partial class AdvancedSearchView
    {
        #region Events

        /// <summary>
        ///     The on search clicked.
        /// </summary>
        public event EventHandler OnSearchClicked;

        #endregion

        #region Constructors and Destructors

        public AdvancedSearchView()
        {
            this.InitializeComponent();
            this.rgView.MouseDoubleClick += this.OnMouseDoubleClick;
            txtKeyWord.KeyDown += new KeyEventHandler(OnTxtKeyWordKeyDown);
        }

        void OnTxtKeyWordKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                // Passes null event args; OnSeachClicked never reads them.
                this.OnSeachClicked(sender, null);
            }
        }

        #endregion

        #region Methods

        private void DetailView(BookModel ebookModel)
        {
            this.rgView.SelectedItem = ebookModel;
            // The detail window is opened with true here and with false from the "Xem" button. Tag
            // holds this view so the window can reach back to it.
            var ebookDetailView = new EbookDetailView(ebookModel, true)
            {
                Owner = Application.Current.MainWindow,
                Tag = this
            };
            ebookDetailView.Show();
        }

        /// <summary>
        ///     The on book group selection changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnBookGroupSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = this.rcbBookGroup.SelectedItem as BookGroup;
            if (item != null)
            {
                var books = this.ebookRepository.GetFilterBooks(item.Id);
                // A placeholder row with Id 0 goes first, and index 0 is then selected, so a book
                // is always chosen after a group changes.
                books.Insert(0, new Book {Name = "Tất Cả", Id = 0});
                this.rcbBook.ItemsSource = books;
                this.rcbBook.SelectedIndex = 0;
            }
        }

        private IEbookRepository ebookRepository = new EbookRepository();
        /// <summary>
        ///     The on category selection changed.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnCategorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var item = this.rcbCategory.SelectedItem as CategoryModel;
            if (item != null)
            {
                var bookGroups = this.ebookRepository.GetFilterBookGroups(item.Id);
                // Choosing a group here triggers OnBookGroupSelectionChanged, which refills the
                // book list in turn.
                bookGroups.Insert(0, new BookGroup {Name = "Tất Cả", Id = 0});
                this.rcbBookGroup.ItemsSource = bookGroups;
                this.rcbBookGroup.SelectedIndex = 0;
            }
        }

        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click can start on a FrameworkElement inside a cell or on a ContentElement
            // such as text in a run. Only the first can be walked up to its cell, so the second
            // falls back to the grid's current selection.
            var originalSource = e.OriginalSource as FrameworkElement;
            var contentSource = e.OriginalSource as ContentElement;
            if (originalSource != null)
            {
                var gridViewCell = originalSource.ParentOfType<GridViewCell>();
                if (gridViewCell != null)
                {
                    var ebookModel = gridViewCell.DataContext as BookModel;
                    if (ebookModel != null)
                    {
                        this.DetailView(ebookModel);
                    }
                }
            }
            else if (contentSource != null)
            {
                if (this.rgView.SelectedItem != null)
                {
                    var ebookModel = this.rgView.SelectedItem as BookModel;
                    if (ebookModel != null)
                    {
                        this.DetailView(ebookModel);
                    }
                }
            }
        }

        /// <summary>
        ///     The on page detal view clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnPageFindViewClicked(object sender, RoutedEventArgs e)
        {
            var item = ((RadButton) sender).DataContext as BookModel;
            if (item != null)
            {
                this.rgView.SelectedItem = item;
                var ebookDetailView = new EbookDetailView(item, false)
                                          {
                                              Owner = Application.Current.MainWindow,
                                              Tag = this
                                          };
                ebookDetailView.Show();
            }
        }

        /// <summary>
        ///     The on seach clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnSeachClicked(object sender, RoutedEventArgs e)
        {
            // With no subscriber, nothing happens: the UI is not reset and no search model is
            // built.
            if (this.OnSearchClicked != null)
            {
                // Hides both the result box and the background view; the result box is made
                // visible again two lines down, so only the background stays hidden.
                this.ResetUI();
                this.rgView.AutoExpandGroups = true;
                this.gbResult.Visibility = Visibility.Visible;
                var selectItem = this.rcbFields.SelectedValue as RadComboBoxItem;
                // The casts assume each combo box has a selection. The "Tất Cả" row with Id 0 at
                // index 0 supplies one: MainWindow starts the category combo there, which selects
                // "Tất Cả" down the chain.
                this.SearchModelItem = new SearchModel
                                       {
                                           BookGroupId = ((BookGroup) (this.rcbBookGroup.SelectedItem)).Id,
                                           BookId = ((Book) (this.rcbBook.SelectedItem)).Id,
                                           CategoryId = ((CategoryModel) (this.rcbCategory.SelectedItem)).Id,
                                           Content = this.txtKeyWord.Text.ToLower().Trim(),
                                           FieldType = (FieldType)Enum.Parse(typeof(FieldType), selectItem.Tag.ToString()),
                                           SearchType = SearchType.AllEqual
                                       };
                // The search model itself is passed as the sender; handlers must cast sender to
                // SearchModel to read it.
                this.OnSearchClicked(this.SearchModelItem, EventArgs.Empty);
            }
        }

        /// <summary>
        ///     The on view detail clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnViewDetailClicked(object sender, RoutedEventArgs e)
        {
            var ebookModel = ((RadButton) sender).DataContext as BookModel;
            if (ebookModel != null)
            {
                this.DetailView(ebookModel);
            }
        }

        /// <summary>
        ///     The on reset clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnResetClicked(object sender, RoutedEventArgs e)
        {
            this.ResetUI();
            this.txtKeyWord.Text = string.Empty;
            // Selecting index 0 refills the group and book lists through the selection-changed
            // chain. The selection is cleared first, so the change fires even when index 0 was
            // already selected.
            this.rcbCategory.SelectedIndex = -1;
            this.rcbCategory.SelectedIndex = 0;
            var main = Application.Current.MainWindow as MainWindow;
            if (main != null)
            {
                // Replaces the main window's result list with an empty one and hides its search
                // tree item.
                main.ListEbookSearch = new System.Collections.Generic.List<BookModel>();
                main.radTreeItemSearch.Visibility = Visibility.Collapsed;
            }
            this.imgBackground.Visibility = Visibility.Visible;
        }

        private void ResetUI()
        {
            this.gbResult.Visibility = Visibility.Collapsed;
            this.imgBackground.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        ///     The on char special clicked.
        /// </summary>
        /// <param name="sender">
        ///     The sender.
        /// </param>
        /// <param name="e">
        ///     The e.
        /// </param>
        private void OnCharSpecialClicked(object sender, RoutedEventArgs e)
        {
            var button = sender as RadButton;
            if (button != null)
            {
                var selectionStart = this.txtKeyWord.SelectionStart;
                this.txtKeyWord.Text = this.txtKeyWord.Text.Insert(selectionStart, button.Content.ToString());
                // Moves the caret to just after the inserted letter. This relies on each button's
                // content being a single character. Setting Text resets the caret, so the saved
                // position is used.
                this.txtKeyWord.SelectionStart = selectionStart + 1;
            }
        }

        /// <summary>
        ///     Gets or sets search model item.
        /// </summary>
        private SearchModel SearchModelItem { get; set; }

        #endregion
    }
}
