/*
 * Shows a quote from a book page and lets the user copy it with its source details to the
 * clipboard, or close the window. The constructor stores the book, quote and page, and the copy
 * handler reads them to build a citation.
 */
using System.Text;
using System.Windows;
using System.Windows.Controls;
using LanroTor.Data.Model;
using Telerik.Windows.Controls;

namespace LanroTor.Ebook
{
    public partial class QuoteView
    {
        public QuoteView(BookModel bookModel, string quoteText, int pageNumber)
        {
            // These are set before InitializeComponent, so they already hold values when the
            // markup is loaded.
            BookModelItem = bookModel;
            QuoteText = quoteText;
            PageNumber = pageNumber;
            InitializeComponent();
        }

        public BookModel BookModelItem { get; set; }

        public int PageNumber { get; set; }

        public string QuoteText { get; set; }

        private void OnCancelClicked(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnCopyClicked(object sender, RoutedEventArgs e)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine(QuoteText);
            // Each AppendLine(string.Empty) ends the previous line, so every label starts on a new
            // line and no newline follows the page number; a null AuthorItem or BookGroupItem
            // throws.
            stringBuilder.AppendLine(string.Empty).AppendFormat("Tác Giả  : {0}", BookModelItem.AuthorItem.Name);
            stringBuilder.AppendLine(string.Empty).AppendFormat("Tên Sách : {0}", BookModelItem.BookGroupItem.Name);
            stringBuilder.AppendLine(string.Empty).AppendFormat("Mục Lục  : {0}", BookModelItem.BookItem.Name);
            stringBuilder.AppendLine(string.Empty).AppendFormat("Nhà Xuất Bản : {0}", BookModelItem.BookGroupItem.Publisher);
            stringBuilder.AppendLine(string.Empty).AppendFormat("Năm Xuất Bản : {0}", BookModelItem.BookGroupItem.PublisherOfYear);
            stringBuilder.AppendLine(string.Empty).AppendFormat("Trang : {0}", PageNumber);

            Clipboard.SetData(DataFormats.UnicodeText, stringBuilder.ToString());
            MessageBox.Show("Đã sao chép", "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Asterisk);
        }
    }
}
