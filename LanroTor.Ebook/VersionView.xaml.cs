/*
 * Lets the user apply a chosen version: clicking the update control starts an external updater for
 * the version selected in the combo box, waits for it to exit, then asks the main window to
 * refresh its version display.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace LanroTor.Ebook
{
    public partial class VersionView : UserControl
    {
        public VersionView()
        {
            InitializeComponent();
        }

        private void OnUpdateVersionClicked(object sender, RoutedEventArgs e)
        {
            TaskUpdateData();
        }

        private void TaskUpdateData()
        {
            // With nothing selected, or an item that is not a LanroTor.Data.Version, the click
            // does nothing.
            var selectVersion = rcbVersion.SelectedItem as LanroTor.Data.Version;
            if (selectVersion != null)
            {
                // The updater receives the selected version's Id, UpdateDate and UpdateLink as one
                // comma-separated argument string, in that order.
                var p = new System.Diagnostics.Process
                            {
                                StartInfo =
                                    {
                                        FileName = "LanroTor.Update.exe",
                                        Arguments = string.Format("{0},{1},{2}", selectVersion.Id, selectVersion.UpdateDate, selectVersion.UpdateLink),
                                        UseShellExecute = false,
                                    },
                                EnableRaisingEvents = true
                            };
                p.Start();
                // This blocks the UI thread until the updater exits, so the refresh below runs
                // only after the update process has finished.
                p.WaitForExit();
                p.Dispose();
                // If the application's main window is not a MainWindow, the refresh is skipped.
                var main = Application.Current.MainWindow as MainWindow;
                if (main != null)
                {
                    main.RefreshUpdateVersion();
                }
            }
        }
    }
}
