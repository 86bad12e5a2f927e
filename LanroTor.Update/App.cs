/*
 * Runs the WPF updater: Main creates the application, InitializeComponent makes MainWindow.xaml
 * the startup window, and OnStartup stores the first command-line argument as the UpdateLink
 * resource that MainWindow reads.
 */
namespace LANROTOR.Update {
    
    
    /// <summary>
    /// App
    /// </summary>
    public class App : System.Windows.Application {
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThread]
        public static void Main() {
            LANROTOR.Update.App app = new LANROTOR.Update.App();
            app.InitializeComponent();
            app.Run();
        }

        public void InitializeComponent()
        {
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// OnStartup
        /// </summary>
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            // Throws IndexOutOfRangeException if the program starts without arguments, before any
            // window opens.
            this.Resources.Add("UpdateLink", e.Args[0]);
            base.OnStartup(e);
        }
    }
}
