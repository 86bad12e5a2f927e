#pragma warning disable 1591

namespace LANROTOR.Update {
    
    
    /// <summary>
    /// App
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public class App : System.Windows.Application {
        
        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.STAThread]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public static void Main() {
            LANROTOR.Update.App app = new LANROTOR.Update.App();
            app.InitializeComponent();
            app.Run();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            #line 6 "..\..\App.xaml"
            this.StartupUri = new System.Uri("MainWindow.xaml", System.UriKind.Relative);
            
            #line default
            #line hidden
        }
        
        /// <summary>
        /// OnStartup
        /// </summary>
        protected override void OnStartup(System.Windows.StartupEventArgs e) {
            this.Resources.Add("UpdateLink", e.Args[0]);
            base.OnStartup(e);
        }
    }
}

#pragma warning restore 1591
