/*
 * Sets a global control theme at startup and hooks the dispatcher's unhandled-exception event, so
 * errors on the UI thread are shown in a message box and marked handled rather than ending the
 * process.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Telerik.Windows.Controls;

namespace LanroTor.Ebook
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {

        protected override void OnStartup(StartupEventArgs e)
        {
            // Assigned before base.OnStartup, so the theme is already in place when the Startup
            // event handlers run.
            StyleManager.ApplicationTheme = new Office_SilverTheme();
            InstallDispatcherUnhandled();
            base.OnStartup(e);
        }

        private void InstallDispatcherUnhandled()
        {
            DispatcherUnhandledException += OnDispatcherUnhandledException;
        }

        private void OnDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            try
            {
                var w = Current.MainWindow as MainWindow;
                if (w != null)
                {
                    // Clears the main window's busy state, so a busy indicator left on by the
                    // failed operation does not keep blocking the window.
                    w.IsBusy = false;
                }
                // Prefers the inner exception's message when there is one and falls back to the
                // outer exception's.
                MessageBox.Show(sender + " " + (e.Exception.InnerException ?? e.Exception).Message);
            }
            catch (Exception ex)
            {
                // If reporting the error throws in turn, only that second error's message is
                // shown.
                MessageBox.Show(ex.Message);
            }
            // The error has been reported, so the application goes on running.
            e.Handled = true;
        }
    }
}
