/*
 * Shows a window that downloads and imports ebook data when its update button is clicked.
 * DownloadText, ProgressValue and ProgressValueString raise PropertyChanged when set. The click
 * handler splits the UpdateLink resource set at startup into a version record. A background task
 * then downloads five XML files in a fixed order, importing each one and adding 20 to the
 * progress. When all five succeed, it stores the version and closes the window. Any failure shows
 * an error and turns the button back on.
 */
namespace LANROTOR.Update {
    using System;
    using System.Diagnostics;
    using System.Windows;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Five files are imported, so five steps of 20 take ProgressValue from 0 to 100.
        /// </summary>
        private const int percentStep = 20;
        
        private string downloadText;
        
        private int progressValue;
        
        private string progressValueString;
        
        /// <summary>
        /// Used only to insert the version row after every import has succeeded.
        /// </summary>
        private readonly LanroTor.Data.Repository.IEbookRepository ebookRepository = new LanroTor.Data.Repository.EbookRepository();

        /// <summary>
        /// MainWindow Constructor
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            DownloadText = "Download Data";
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        public string DownloadText
        {
            get
            {
                return this.downloadText;
            }
            set
            {
                this.downloadText = value;
                this.OnPropertyChanged("DownloadText");
            }
        }

        public int ProgressValue
        {
            get
            {
                return this.progressValue;
            }
            set
            {
                this.progressValue = value;
                this.OnPropertyChanged("ProgressValue");
            }
        }

        public string ProgressValueString
        {
            get
            {
                return this.progressValueString;
            }
            set
            {
                this.progressValueString = value;
                this.OnPropertyChanged("ProgressValueString");
            }
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so an unsubscribe between
            // the check and the call cannot leave it null.
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        private void OnUpdateClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            DownloadText = "Downloading...";
            ProgressValueString = "0 %";
            ProgressValue = 0;
            btUpdate.IsEnabled = false;
            // Expects at least three comma-separated fields, for example "3,d,path", which gives
            // Id 3, UpdateDate "d" and UpdateLink "path". Fewer fields or a non-numeric first
            // field throw here on the UI thread, outside the task's try block.
            string[] links = Application.Current.Resources["UpdateLink"].ToString().Split(',');
            var versionItem = new LanroTor.Data.Version
            {
                Id = int.Parse(links[0]),
                UpdateDate = links[1],
                UpdateLink = links[2]

            };
            // Only the link is carried over, and VersionModel builds the five file URLs from it.
            var version = new LANROTOR.Update.Model.VersionModel
            {
                UpdateLink = versionItem.UpdateLink
            };
            // Runs off the UI thread so the window stays responsive. The button is touched only
            // through Dispatcher.Invoke because it belongs to the UI thread.
            var action = new Action<object>(obj =>
            {

                try
                {
                    // Files are handled in a fixed order: categories, book groups, authors, books,
                    // pages. An exception at any step skips the remaining steps and the version
                    // insert.
                    var mucLucContent = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.MucLucLink);
                    LanroTor.Data.Helper.DataHelper.ImportCategory(mucLucContent);
                    UpdateProgressValue();

                    var sachContent = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.SachLink);
                    LanroTor.Data.Helper.DataHelper.ImportBookGroup(sachContent);
                    UpdateProgressValue();

                    var tacGiaContent = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.TacGiaLink);
                    LanroTor.Data.Helper.DataHelper.ImportAuthor(tacGiaContent);
                    UpdateProgressValue();

                    var danhMucContent = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.DanhMucLink);
                    LanroTor.Data.Helper.DataHelper.ImportBook(danhMucContent);
                    UpdateProgressValue();

                    var trangContent = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.TrangLink);
                    LanroTor.Data.Helper.DataHelper.ImportPage(trangContent);
                    UpdateProgressValue();

                    //Update the Version
                    ebookRepository.InsertVersion(versionItem);

                    // This point is reached only when all five imports and the version insert have
                    // succeeded.
                    DownloadText = "Download Complete ";

                    MessageBox.Show("Đã cập nhập dữ liệu thành công. Vui lòng khởi động lại chương trình !",
                        "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // MessageBox.Show returns only after the user dismisses it, so the window
                    // closes after the user acknowledges the message.
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        btUpdate.IsEnabled = true;
                        this.Close();
                    }));
                }
                catch (Exception)
                {
                    // Data imported by earlier steps is left in place, and progress is reset only
                    // on the next click.
                    MessageBox.Show("Lỗi xảy ra trong quá trình cật nhật. Hãy thử lại lần nữa !",
                        "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Error);
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        btUpdate.IsEnabled = true;
                    }));
                }
            });
            var t = new System.Threading.Tasks.Task(action, "GetFileFTP");
            // Start returns at once, so the click handler finishes while the download continues on
            // the task.
            t.Start();
        }

        private void UpdateProgressValue()
        {
            ProgressValue += percentStep;
            // Reads the field after the += so the text shows the new value; for example, 40
            // becomes "60 %".
            ProgressValueString = string.Format("{0} %", progressValue);
        }
    }
}
