#pragma warning disable 1591

namespace LANROTOR.Update {
    using System;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using Telerik.Windows.Controls;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
    public partial class MainWindow : System.Windows.Window, System.ComponentModel.INotifyPropertyChanged, System.Windows.Markup.IComponentConnector {
        
        private const int percentStep = 20;
        
        private string downloadText;
        
        private int progressValue;
        
        private string progressValueString;
        
        private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;

        private readonly LanroTor.Data.Repository.IEbookRepository ebookRepository = new LanroTor.Data.Repository.EbookRepository();

        /// <summary>
        /// MainWindow Constructor
        /// </summary>
        public MainWindow()
        {
            this.InitializeComponent();
            DownloadText = "Download Data";
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref _propertyChanged, newHandler, assumed);
                } while (!object.ReferenceEquals(handler, assumed));
            }
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler handler = _propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler assumed;
                do
                {
                    assumed = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(assumed, value);
                    handler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref _propertyChanged, newHandler, assumed);
                } while (!object.ReferenceEquals(handler, assumed));
            }
        }
        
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
            System.ComponentModel.PropertyChangedEventHandler handler = this._propertyChanged;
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
            string[] links = Application.Current.Resources["UpdateLink"].ToString().Split(',');
            var versionItem = new LanroTor.Data.Version
            {
                Id = int.Parse(links[0]),
                UpdateDate = links[1],
                UpdateLink = links[2]

            };
            var version = new LANROTOR.Update.Model.VersionModel
            {
                UpdateLink = versionItem.UpdateLink
            };
            var action = new Action<object>(obj =>
            {

                try
                {
                    var mucLucPath = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.MucLucLink);
                    LanroTor.Data.Helper.DataHelper.ImportCategory(mucLucPath);
                    UpdateProgressValue();

                    var sachLink = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.SachLink);
                    LanroTor.Data.Helper.DataHelper.ImportBookGroup(sachLink);
                    UpdateProgressValue();

                    var tacGiaPath = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.TacGiaLink);
                    LanroTor.Data.Helper.DataHelper.ImportAuthor(tacGiaPath);
                    UpdateProgressValue();

                    var danhMucPath = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.DanhMucLink);
                    LanroTor.Data.Helper.DataHelper.ImportBook(danhMucPath);
                    UpdateProgressValue();

                    var trangPath = LanroTor.Data.Helper.FtpHelper.DownloadFile(version.TrangLink);
                    LanroTor.Data.Helper.DataHelper.ImportPage(trangPath);
                    UpdateProgressValue();

                    //Update the Version
                    ebookRepository.InsertVersion(versionItem);

                    DownloadText = "Download Complete ";

                    MessageBox.Show("Đã cập nhập dữ liệu thành công. Vui lòng khởi động lại chương trình !",
                        "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        btUpdate.IsEnabled = true;
                        this.Close();
                    }));
                }
                catch (Exception)
                {
                    MessageBox.Show("Lỗi xảy ra trong quá trình cật nhật. Hãy thử lại lần nữa !",
                        "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Error);
                    this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                    {
                        btUpdate.IsEnabled = true;
                    }));
                }
            });
            var t = new System.Threading.Tasks.Task(action, "GetFileFTP");
            t.Start();
        }

        private void UpdateProgressValue()
        {
            ProgressValue += percentStep;
            ProgressValueString = string.Format("{0} %", progressValue);
        }
    }
}

#pragma warning restore 1591
