/*
 * Opens links from the introduction view in an external process, taking the address from a
 * hyperlink's NavigateUri or a Telerik button's Tag, then marks the event handled so it stops
 * routing.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Navigation;
using Telerik.Windows.Controls;

namespace LanroTor.Ebook
{
    public partial class IntroduceView
    {
        public IntroduceView()
        {
            InitializeComponent();
        }

        private void OnHandleLinkClicked(object sender, RequestNavigateEventArgs e)
        {
            var linkButton = (Hyperlink) sender;
            var navigateUri = linkButton.NavigateUri.ToString();
            Process.Start(new ProcessStartInfo(navigateUri));
            e.Handled = true;
        }

        private void OnButtonClicked(object sender, RoutedEventArgs e)
        {
            var linkButton = (RadButton) sender;
            // The Tag must hold the address as text; a null Tag throws here.
            var navigateUri = linkButton.Tag.ToString();
            Process.Start(new ProcessStartInfo(navigateUri));
            e.Handled = true;
        }
    }
}
