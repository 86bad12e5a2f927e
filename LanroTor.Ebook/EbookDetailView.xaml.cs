/*
 * Shows one book's pages as HTML built in code and loaded into a browser control. The constructor
 * loads the page list from the repository. It loads every page for a full view, or otherwise pages
 * filtered by the book's KeySearch. Each change of the data pager's index renders that page with
 * its keyword highlighted. When Tag holds an AdvancedSearchView, Next and Previous step through
 * that view's grid by consecutive STT numbers, keeping the grid selection and this window in step.
 * Print and Quote act on the rendered document through MSHTML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using mshtml;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;
using LanroTor.Data;
using LanroTor.Data.Helper;
using LanroTor.Data.Model;
using LanroTor.Data.Repository;
using LanroTor.Ebook.Helper;
using DataFormats = System.Windows.DataFormats;

namespace LanroTor.Ebook
{
    public partial class EbookDetailView : Window, INotifyPropertyChanged
    {
        #region Properties and Fields

        readonly IEbookRepository ebookRepository = new EbookRepository();
        private BookModel bookModelItem;

        /// <summary>
        /// Holds the OrderPage of the page last rendered. It feeds the page header and the quote
        /// citation, and keeps its old value when a page has no OrderPage.
        /// </summary>
        private int currentPageNumber;

        /// <summary>
        /// The data pager's NewPageIndex is used directly as an index into this list.
        /// </summary>
        private IList<Page> pageModelList;

        public event PropertyChangedEventHandler PropertyChanged;

        public BookModel BookModelItem
        {
            get
            {
                return bookModelItem;
            }
            set
            {
                bookModelItem = value;
                OnPropertyChanged("BookModelItem");
            }
        }

        public int CurrentPageNumber
        {
            get
            {
                return currentPageNumber;
            }
            set
            {
                currentPageNumber = value;
                OnPropertyChanged("CurrentPageNumber");
            }
        }

        public IList<Page> PageModelList
        {
            get
            {
                return pageModelList;
            }
            set
            {
                pageModelList = value;
                OnPropertyChanged("PageModelList");
            }
        }

        /// <summary>
        /// Must be set before LoadBookView runs, because that method reads it to choose how pages
        /// are loaded.
        /// </summary>
        private bool IsFullView { get; set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Pages are loaded before InitializeComponent, so BookModelItem and PageModelList already
        /// hold values when the XAML is built. Button state waits for Loaded because Tag can only
        /// be set after the constructor returns.
        /// </summary>
        public EbookDetailView(BookModel bookModel, bool isFullView)
        {
            IsFullView = isFullView;
            LoadBookView(bookModel);
            InitializeComponent();
            Loaded += OnEbookDetailViewLoaded;
        }
        #endregion

        #region Protected Region

        protected override void OnClosing(CancelEventArgs e)
        {
            // Clears the browser's content, then disposes it before the window finishes closing.
            wbContent.Source = null;
            wbContent.Dispose();
            base.OnClosing(e);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copies the handler to a local so an unsubscribe between the null check and the call
            // cannot leave it null.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Private Region

        /// <summary>
        /// Disables Previous when the selected book has the smallest STT among all grouped grid
        /// rows, and Next when it has the largest. For example, with STT 1 to 5 and 5 selected,
        /// Previous is on and Next is off. With no selection the buttons are left as they were.
        /// </summary>
        private void CheckEnableNextPreviousButton()
        {
            var advancedSearchView = Tag as AdvancedSearchView;

            if (advancedSearchView != null)
            {
                // Flattens every group's items into one list, so only rows shown under the grid's
                // grouping are counted.
                var groupedBooks = advancedSearchView.rgView.Items.Groups.Cast<QueryableCollectionViewGroup>().SelectMany(group => group.Items.Cast<BookModel>()).ToList();

                var minStt = groupedBooks.Min(q => q.STT);
                var maxStt = groupedBooks.Max(q => q.STT);


                var selectBook = advancedSearchView.rgView.SelectedItem as BookModel;
                if (selectBook != null)
                {
                    var currentStt = selectBook.STT;

                    btPrevious.IsEnabled = currentStt != minStt;
                    btNext.IsEnabled = currentStt != maxStt;
                }
            }
        }

        /// <summary>
        /// A full view asks for all pages with an empty search string and the flag set to true.
        /// Otherwise it passes the book's KeySearch with the flag false. The setters raise
        /// PropertyChanged so bound controls refresh.
        /// </summary>
        private void LoadBookView(BookModel bookModel)
        {
            BookModelItem = bookModel;
            if (IsFullView)
            {
                PageModelList = ebookRepository.SearchAllPages(bookModel, string.Empty, true);
            }
            else
            {
                PageModelList = ebookRepository.SearchAllPages(bookModel, bookModel.KeySearch, false);
            }
        }

        #endregion

        #region Event

        private void NextButtonClicked(object sender, RoutedEventArgs e)
        {
            var advancedSearchView = Tag as AdvancedSearchView;

            if (advancedSearchView != null)
            {
                var groupedBooks = advancedSearchView.rgView.Items.Groups.Cast<QueryableCollectionViewGroup>().SelectMany(group => group.Items.Cast<BookModel>()).ToList();

                var item = advancedSearchView.rgView.SelectedItem as BookModel;
                if (item != null)
                {
                    // The next book is the row whose STT is exactly one higher. First expects that
                    // number to exist in the grouped rows.
                    var next = groupedBooks.First(q => q.STT == item.STT + 1);
                    // The grid selection is moved too, so the search view and this window show the
                    // same book, and the later button check reads the new selection.
                    advancedSearchView.rgView.SelectedItem = next;
                    LoadBookView(next);
                }

                CheckEnableNextPreviousButton();
            }
        }

        private void OnEbookDetailViewLoaded(object sender, RoutedEventArgs e)
        {
            CheckEnableNextPreviousButton();
        }

        /// <summary>
        /// Returns the page content with the search match highlighted, or the content unchanged
        /// when KeySearch is empty or no match is found.
        /// </summary>
        private string HighlightKeyword(Page item)
        {
            var itemContent = item.Content;
            if (!string.IsNullOrEmpty(BookModelItem.KeySearch))
            {
                // With two or more parts, the highlight spans from the first part up to the first
                // later occurrence of the second part, inclusive. For "abc start xyz end" and
                // parts "start" and "end": startIndex 4, endIndex 14, length 14-4+3=13, giving
                // "start xyz end".
                if (BookModelItem.ContentArray.Count > 1)
                {
                    var startIndex = item.Content.IndexOf(BookModelItem.ContentArray[0], StringComparison.OrdinalIgnoreCase);
                    if (startIndex >= 0)
                    {
                        var endIndex = item.Content.IndexOf(BookModelItem.ContentArray[1], startIndex, StringComparison.OrdinalIgnoreCase);
                        if (endIndex >= 0)
                        {
                            var keySearch = item.Content.Substring(startIndex, endIndex - startIndex + BookModelItem.ContentArray[1].Length);
                            itemContent = item.Content.HighlightKeywords(keySearch, "Yellow");
                        }
                    }
                }
                else
                {
                    var startIndex = item.Content.IndexOf(BookModelItem.KeySearch, StringComparison.OrdinalIgnoreCase);
                    if (startIndex >= 0)
                    {
                        // The substring is cut from the content rather than taken from KeySearch,
                        // so the highlight uses the text's own casing, such as "Book" when the key
                        // is "book".
                        var keySearch = item.Content.Substring(startIndex, BookModelItem.KeySearch.Length);
                        itemContent = item.Content.HighlightKeywords(keySearch, "Yellow");
                    }
                }
            }

            return itemContent;
        }

        private void OnRadDataPagerPageIndexChanged(object sender, PageIndexChangedEventArgs e)
        {
            // Background image for the rendered page, taken from the application data directory.
            var imagePath = string.Format("{0}{1}", GlobalHelper.BaseApplicationDataDir, @"\Images\bg_detail.png");
            if (PageModelList != null && PageModelList.Count > 0)
            {
                var item = PageModelList[e.NewPageIndex];
                if (item.OrderPage != null)
                {
                    CurrentPageNumber = item.OrderPage.Value;
                }

                // The returned content is appended as raw HTML with no encoding.
                var itemContent = HighlightKeyword(item);

                var sb = new StringBuilder();
                sb.AppendLine("<html xmlns='http://www.w3.org/1999/xhtml'>");
                sb.AppendLine("<head><meta http-equiv='Content-Type' content='text/html; charset=UTF-8' /></head>");
                // The oncontextmenu handler returns false, which suppresses the browser's
                // right-click menu.
                sb.AppendLine(string.Format("<body background='{0}' style='line-height:28px;font-size:18px;font-family:Tahoma' oncontextmenu='return false;'>", imagePath));
                sb.AppendLine(string.Format("<div style='text-align:center;font-size:18px;font-weight:bold;'>{0}</div>", BookModelItem.BookGroupItem.Name));
                sb.AppendLine(string.Format("<div style='text-align:center;font-size:16px;font-weight:bold;'>{0}</div>", BookModelItem.BookItem.Name));
                sb.AppendLine(string.Format("<div style='text-align:center;font-size:12px;font-weight:bold;'>Trang {0}</div>", CurrentPageNumber));
                sb.AppendLine(itemContent);
                sb.AppendLine("</body></html>");

                wbContent.NavigateToString(sb.ToString());
            }
            else
            {
                // With no pages, only an empty body with the background is rendered.
                var sb = new StringBuilder();
                sb.AppendLine("<html xmlns='http://www.w3.org/1999/xhtml'>");
                sb.AppendLine("<head><meta http-equiv='Content-Type' content='text/html; charset=UTF-8' /></head>");
                sb.AppendLine(string.Format("<body background='{0}' style='line-height:28px;font-size:18px;font-family:Tahoma' oncontextmenu='return false;'>", imagePath));
                sb.AppendLine("</body></html>");

                wbContent.NavigateToString(sb.ToString());
            }
        }

        private void PreviousButtonClicked(object sender, RoutedEventArgs e)
        {
            var advancedSearchView = Tag as AdvancedSearchView;

            if (advancedSearchView != null)
            {
                var groupedBooks = advancedSearchView.rgView.Items.Groups.Cast<QueryableCollectionViewGroup>().SelectMany(group => group.Items.Cast<BookModel>()).ToList();

                var item = advancedSearchView.rgView.SelectedItem as BookModel;
                if (item != null)
                {
                    // Mirrors Next: the previous book is the row whose STT is exactly one lower,
                    // and First expects it to exist.
                    var previous = groupedBooks.First(q => q.STT == item.STT - 1);
                    advancedSearchView.rgView.SelectedItem = previous;
                    LoadBookView(previous);
                }

                CheckEnableNextPreviousButton();
            }
        }

        private void PrintButtonClicked(object sender, RoutedEventArgs e)
        {
            var document = wbContent.Document as IHTMLDocument2;
            if (document != null)
            {
                // Prints through the document's Print command with the UI flag set.
                document.execCommand("Print", true, 0);
            }
        }

        private void QuoteRadButtonClicked(object sender, RoutedEventArgs e)
        {
            // Declared dynamic so selection and createRange are resolved late-bound on the COM
            // document.
            dynamic document = wbContent.Document as IHTMLDocument2;
            if (document != null)
            {
                if (document.selection != null)
                {
                    dynamic range = document.selection.createRange();
                    var textRange = range as IHTMLTxtRange;
                    if (textRange != null)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine(textRange.text);
                        // Builds a citation line from author, book group, book, publisher,
                        // publisher year and the current page number. It is placed under the
                        // selected text and copied to the clipboard as Unicode text.
                        sb.AppendLine(string.Format("{0}, {1}, {2}, {3}, {4}, trang {5}.", BookModelItem.AuthorItem.Name,
                                                    BookModelItem.BookGroupItem.Name,
                                                    BookModelItem.BookItem.Name,
                                                    BookModelItem.BookGroupItem.Publisher,
                                                    BookModelItem.BookGroupItem.PublisherOfYear,
                                                    CurrentPageNumber));
                        Clipboard.SetData(DataFormats.UnicodeText, sb.ToString());
                    }
                }
            }
        }

        #endregion
    }
}
