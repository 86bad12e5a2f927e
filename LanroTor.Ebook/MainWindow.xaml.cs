using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Xml;
using Telerik.Windows;
using Telerik.Windows.Controls;
using LanroTor.Data;
using LanroTor.Data.Helper;
using LanroTor.Data.Model;
using LanroTor.Data.Repository;
using Version = LanroTor.Data.Version;

namespace LanroTor.Ebook
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, INotifyPropertyChanged
    {
        #region Variables

        private readonly IEbookRepository ebookRepository = new EbookRepository();
        private bool isBusy;
        private bool isBusyUpdateVersion;
        private IList<CategoryModel> listCategory;
        private IList<BookModel> listEbook;
        private IList<BookModel> listEbookSearch;
        private SearchModel searchModelItem;
        private IList<Version> listVersion;
        private ObservableCollection<Version> listNewVersion;

        #endregion Variables

        #region Constructor

        public MainWindow()
        {
            InitializeComponent();
            // Startup work waits for Loaded so that the named controls, such as advancedSearchView
            // and the category tree node, exist before data is put into them.
            Loaded += OnMainWindowLoaded;
        }

        #endregion Constructor

        #region Delegate

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion Delegate

        #region Properties

        /// <summary>
        /// Holds the full result of the last repository search, so OnRadItemSearchClicked can
        /// filter by category without querying the repository again.
        /// </summary>
        public IList<BookModel> EbookSearchStore { get; set; }

        /// <summary>
        /// Set to true for the length of the import and search tasks; the setter runs on the task's
        /// thread-pool thread, and the notification goes out from there.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return this.isBusy;
            }
            set
            {
                this.isBusy = value;
                this.OnPropertyChanged("IsBusy");
            }
        }

        public IList<CategoryModel> ListCategory
        {
            get
            {
                return this.listCategory;
            }
            set
            {
                this.listCategory = value;
                this.OnPropertyChanged("ListCategory");
            }
        }

        public IList<BookModel> ListEbook
        {
            get
            {
                return this.listEbook;
            }
            set
            {
                this.listEbook = value;
                this.OnPropertyChanged("ListEbook");
            }
        }

        public IList<BookModel> ListEbookSearch
        {
            get
            {
                return this.listEbookSearch;
            }
            set
            {
                this.listEbookSearch = value;
                this.OnPropertyChanged("ListEbookSearch");
            }
        }

        public SearchModel SearchModelItem
        {
            get
            {
                return this.searchModelItem;
            }
            set
            {
                this.searchModelItem = value;
                this.OnPropertyChanged("SearchModelItem");
            }
        }

        public IList<Version> ListVersion
        {
            get
            {
                return this.listVersion;
            }
            set
            {
                this.listVersion = value;
                this.OnPropertyChanged("ListVersion");
            }
        }

        /// <summary>
        /// Holds the remote update entries that are not yet stored locally. It stays null until
        /// InitVersion's task has parsed a file, and while it holds any items InitVersion skips the
        /// download.
        /// </summary>
        public ObservableCollection<Version> ListNewVersion
        {
            get
            {
                return this.listNewVersion;
            }
            set
            {
                this.listNewVersion = value;
                this.OnPropertyChanged("ListNewVersion");
            }
        }

        public bool IsBusyUpdateVersion
        {
            get
            {
                return this.isBusyUpdateVersion;
            }
            set
            {
                this.isBusyUpdateVersion = value;
                this.OnPropertyChanged("IsBusyUpdateVersion");
            }
        }

        /// <summary>
        /// Reloads the locally stored versions and removes from ListNewVersion each entry whose Id
        /// now appears among them. The removal is done in place on the ObservableCollection, so
        /// bound views see each change, and it expects ListNewVersion to have been set by
        /// InitVersion first.
        /// </summary>
        public void RefreshUpdateVersion()
        {
            this.ListVersion = this.ebookRepository.GetVersions();
            foreach (var item in this.ListVersion)
            {
                // Entries match on Id only: with local Ids {1, 2} and pending Ids {2, 3}, only the
                // entry with Id 3 remains.
                var element = this.ListNewVersion.FirstOrDefault(q => q.Id == item.Id);
                if (element != null)
                {
                    this.ListNewVersion.Remove(element);
                }
            }
        }

        #endregion Properties

        #region Overrides

        protected override void OnClosing(CancelEventArgs e)
        {
            // Closing is confirmed first; choosing No sets Cancel and the window stays open, and
            // this also applies when the Exit item of the outlook bar calls Close.
            var result = MessageBox.Show("Bạn có muốn thoát khỏi hệ thống không ?", "Thông Báo", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.No)
            {
                e.Cancel = true;
            }
            else
            {
                base.OnClosing(e);
            }
        }

        #endregion Overrides

        #region Private Methods

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // delegate, even if a handler detaches in between.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The three content areas share one region, so all of them are collapsed before the
        /// selected one is shown.
        /// </summary>
        private void CloseAllPages()
        {
            this.imgBackground.Visibility = Visibility.Collapsed;
            this.advancedSearchView.Visibility = Visibility.Collapsed;
            this.versionView.Visibility = Visibility.Collapsed;
        }

        private void InitGlobalData()
        {
            // Categories are sorted by SortNumber, and each becomes a tree node whose Tag is the
            // category Id; OnEbookGroupSelected later unboxes that Tag as an int.
            var dataSource = (from p in ebookRepository.GetAllCategorys() orderby p.SortNumber select p).ToList();
            foreach (var item in dataSource)
            {
                var radItem = new RadTreeViewItem()
                {
                    Header = string.Format("{0} ({1})", item.Name, item.Amount),
                    Tag = item.Id,
                    DefaultImageSrc = new BitmapImage(new Uri(Application.Current.Resources["imgEbook"].ToString()))
                };
                radItem.Selected += OnEbookGroupSelected;
                this.radTreeItemCategory.Items.Add(radItem);
            }
            // The entry with Id 0 goes only into the bound list and not into the tree. The search
            // filters read Id 0 as every book whose category Id is above zero.
            dataSource.Insert(0, new CategoryModel() { Name = "Tất Cả", Id = 0 });
            ListCategory = dataSource;
            // "Tất Cả" is selected down the chain, so a search needs no combo to be touched first.
            this.advancedSearchView.rcbCategory.SelectedIndex = 0;
        }

        /// <summary>
        /// The advanced search view raises this with the SearchModel as the sender. A sender of any
        /// other type leaves SearchModelItem null and runs no search, but the search tree node is
        /// still shown.
        /// </summary>
        private void OnAdvancedSearchView_OnSearchClicked(object sender, EventArgs e)
        {
            this.radTreeItemSearch.Visibility = Visibility.Visible;
            SearchModelItem = sender as SearchModel;
            if (SearchModelItem != null)
            {
                TaskSearchBook(SearchModelItem);
            }
        }

        private void OnEbookGroupSelected(object sender, RadRoutedEventArgs e)
        {
            advancedSearchView.imgBackground.Visibility = Visibility.Collapsed;
            advancedSearchView.gbResult.Visibility = Visibility.Visible;
            // Browsing by category hides the search-result tree, which TaskSearchBook refills
            // anyway on every search.
            this.radTreeItemSearch.Visibility = Visibility.Collapsed;
            this.advancedSearchView.rgView.AutoExpandGroups = false;

            var radTreeItem = sender as RadTreeViewItem;
            if (radTreeItem != null)
            {
                // A category node runs a FindAll search with empty content, limited to the
                // category Id stored in the node's Tag.
                SearchModel searchModel = new SearchModel
                {
                    CategoryId = (int)radTreeItem.Tag,
                    Content = string.Empty,
                    SearchType = SearchType.FindAll
                };
                TaskSearchBook(searchModel);
            }
        }

        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            // The order matters: system data is loaded before InitGlobalData reads the categories,
            // and the handlers are attached only after ListCategory is set, because TaskSearchBook
            // walks that list.
            this.ebookRepository.LoadAllSystemData();
            this.InitGlobalData();
            advancedSearchView.OnSearchClicked += OnAdvancedSearchView_OnSearchClicked;
            this.outlookBar.SelectionChanged += OnOutlookBarSelectionChanged;
        }

        /// <summary>
        /// Routes on the x:Name of the selected outlook bar item. A name not listed here leaves
        /// every page collapsed.
        /// </summary>
        private void OnOutlookBarSelectionChanged(object sender, RoutedEventArgs e)
        {
            if (this.outlookBar.SelectedItem != null)
            {
                CloseAllPages();
                var selectItem = this.outlookBar.SelectedItem as RadOutlookBarItem;
                if (selectItem == null)
                {
                    return;
                }
                if (selectItem.Name == "radlookbarIntroduction")
                {
                    this.imgBackground.Visibility = Visibility.Visible;
                }
                else if (selectItem.Name == "radlookbarUpdate")
                {
                    this.versionView.Visibility = Visibility.Visible;
                    // Runs each time the Update page is shown; InitVersion returns early once
                    // pending versions are already known.
                    InitVersion();
                }
                else if (selectItem.Name == "radlookbarBook")
                {
                    this.advancedSearchView.Visibility = Visibility.Visible;
                }
                else if (selectItem.Name == "radlookbarExit")
                {
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Runs the five imports on a thread-pool task in this order: categories, book groups,
        /// books, authors, pages. IsBusy is true while they run, and the message appears after the
        /// last one.
        /// </summary>
        private void ImportData()
        {
            var query = new Action<object>((obj) =>
                {
                    IsBusy = true;
                    DataHelper.ImportCategory(GlobalHelper.CategoryPath);
                    DataHelper.ImportBookGroup(GlobalHelper.BookGroupPath);
                    DataHelper.ImportBook(GlobalHelper.BookPath);
                    DataHelper.ImportAuthor(GlobalHelper.AuthorPath);
                    DataHelper.ImportPage(GlobalHelper.PagePath);
                    IsBusy = false;
                    MessageBox.Show("Đã cập nhật dữ liệu thành công !", "Thống Báo", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                });
            // The state string passed to the task is not read by the lambda; Start schedules the
            // task on the default scheduler.
            var task = new System.Threading.Tasks.Task(query, "import");
            task.Start();
        }

        /// <summary>
        /// Filters the cached EbookSearchStore by the clicked node's Tag. A Tag above zero keeps
        /// the books of that category, and Tag 0 keeps every book whose category Id is above zero;
        /// for example, Tag 3 keeps only the books with CategoryItem.Id 3.
        /// </summary>
        private void OnRadItemSearchClicked(object sender, RadRoutedEventArgs e)
        {
            var item = sender as RadTreeViewItem;
            if (item != null)
            {
                this.advancedSearchView.rgView.AutoExpandGroups = false;
                // The node with Id 1 keeps the repository's order, and every other node sorts by
                // book group name. ToArray builds a new list, so the setter's notification swaps
                // the grid's source.
                if ((int)item.Tag == 1)
                {
                    ListEbookSearch = EbookSearchStore.Where(q => (int)item.Tag > 0 ? q.CategoryItem.Id == (int)item.Tag : q.CategoryItem.Id > 0).ToArray();
                }
                else
                {
                    ListEbookSearch = EbookSearchStore.Where(q => (int)item.Tag > 0 ? q.CategoryItem.Id == (int)item.Tag : q.CategoryItem.Id > 0)
                        .OrderBy(q => q.BookGroupItem.Name).ToArray();
                }
            }
        }

        /// <summary>
        /// Runs the repository search on a background task. It stores the result in
        /// EbookSearchStore and a copy in ListEbookSearch, then rebuilds the search tree with one
        /// node per ListCategory entry, each header showing its match count.
        /// </summary>
        private void TaskSearchBook(SearchModel itemSearch)
        {
            var query = new Action<object>((obj) =>
            {
                this.IsBusy = true;
                EbookSearchStore = this.ebookRepository.SearchAllBooks(itemSearch);
                this.ListEbookSearch = new List<BookModel>(EbookSearchStore);
                // Tree items are UI objects, so they are built through Dispatcher.Invoke. Invoke
                // blocks the task until this finishes, so IsBusy is cleared only after the tree is
                // rebuilt.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(() =>
                {
                    this.radTreeItemSearch.Items.Clear();
                    foreach (var item in this.ListCategory)
                    {
                        var radItem = new RadTreeViewItem();
                        // Counts use the same rule as OnRadItemSearchClicked. For example, with 5
                        // results of which 3 are in category 2, category 2's node shows 3, and the
                        // Id 0 node shows 5 if every result has a category Id above zero.
                        radItem.Header = String.Format("{0} ({1})", item.Name, this.ListEbookSearch.Count(p => item.Id > 0 ? p.CategoryItem.Id == item.Id : p.CategoryItem.Id > 0));
                        radItem.DefaultImageSrc = new BitmapImage(new Uri(Application.Current.Resources["imgEbook"].ToString()));
                        radItem.Tag = item.Id;
                        radItem.Click += OnRadItemSearchClicked;
                        this.radTreeItemSearch.Items.Add(radItem);
                    }
                }));
                this.IsBusy = false;
            });
            var task = new System.Threading.Tasks.Task(query, "Query");
            task.Start();
        }

        /// <summary>
        /// Downloads the version file and keeps the Item entries whose IsActive is true. It then
        /// drops any entry whose UpdateId matches a locally stored version, which leaves the
        /// pending updates in ListNewVersion.
        /// </summary>
        private void InitVersion()
        {
            var query = new Action<object>((obj) =>
            {
                // A non-empty pending list means there is nothing left to fetch; a null or empty
                // one starts a new download.
                if (this.ListNewVersion != null && this.ListNewVersion.Count > 0)
                {
                    return;
                }
                this.IsBusyUpdateVersion = true;
                var contentVersionFile = FtpHelper.DownloadFile("ftp://updates.example/Version.xml");
                // When the download is empty, a message is shown and ListNewVersion is left as it
                // was.
                if (string.IsNullOrEmpty(contentVersionFile))
                {
                    MessageBox.Show("Không tìm thấy file cập nhật vui lòng thử lại sau !", "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    try
                    {
                        var versions = new List<Version>();
                        ListVersion = ebookRepository.GetVersions();
                        var doc = new XmlDocument();
                        // A null XmlResolver stops LoadXml from resolving external DTDs or
                        // entities named in the downloaded text.
                        doc.XmlResolver = null;
                        doc.LoadXml(contentVersionFile);
                        XmlNodeList xmlNodeList = doc.SelectNodes("/Versions/Item");
                        // bool.Parse throws on text that is not true or false, and int.Parse
                        // throws on non-integer text. A missing child element yields null, whose
                        // InnerText throws, so any bad item ends in the catch and no version from
                        // the file is kept.
                        versions.AddRange((from XmlNode xn in xmlNodeList
                                           where bool.Parse(xn["IsActive"].InnerText)
                                           select new Version
                                           {
                                               Id = int.Parse(xn["UpdateId"].InnerText),
                                               UpdateDate = xn["UpdateDate"].InnerText,
                                               UpdateLink = xn["UpdateLink"].InnerText
                                           }));

                        // For example, with local Ids {1, 2} and active file Ids {1, 2, 3, 4},
                        // ListNewVersion becomes {3, 4}.
                        foreach (var v in ListVersion)
                        {
                            var element = versions.FirstOrDefault(q => q.Id == v.Id);
                            if (element != null)
                            {
                                versions.Remove(element);
                            }
                        }
                        ListNewVersion = new ObservableCollection<Version>(versions);
                    }
                    catch (Exception ex)
                    {
                        // A malformed file or an item without a field is reported, and the busy state is
                        // still cleared below.
                        MessageBox.Show(ex.Message, "Thông Báo", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }

                // Reached on every path except the early return, so the busy indicator clears
                // after a success, an empty download or a parse error.
                this.IsBusyUpdateVersion = false;
            });
            var task = new System.Threading.Tasks.Task(query, "QueryVersion");
            task.Start();
        }

        #endregion Private Methods
    }
}
