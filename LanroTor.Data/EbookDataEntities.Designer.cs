[assembly: global::System.Data.Objects.DataClasses.EdmSchemaAttribute()]

namespace LanroTor.Data
{
    using System.Data.Objects;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    public partial class EbookDataEntities : ObjectContext
    {
        #region Constructors

        /// <summary>
        /// Initialize a new EbookDataEntities object.
        /// </summary>
        public EbookDataEntities(string connectionString) : base(connectionString, "EbookDataEntities")
        {
        }

        #endregion

        #region ObjectSet Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Author> Authors
        {
            get { return this._Authors ?? (this._Authors = base.CreateObjectSet<Author>("Authors")); }
        }
        private ObjectSet<Author> _Authors;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Category> Categories
        {
            get { return this._Categories ?? (this._Categories = base.CreateObjectSet<Category>("Categories")); }
        }
        private ObjectSet<Category> _Categories;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<BookGroup> BookGroups
        {
            get { return this._BookGroups ?? (this._BookGroups = base.CreateObjectSet<BookGroup>("BookGroups")); }
        }
        private ObjectSet<BookGroup> _BookGroups;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Book> Books
        {
            get { return this._Books ?? (this._Books = base.CreateObjectSet<Book>("Books")); }
        }
        private ObjectSet<Book> _Books;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Page> Pages
        {
            get { return this._Pages ?? (this._Pages = base.CreateObjectSet<Page>("Pages")); }
        }
        private ObjectSet<Page> _Pages;

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        public ObjectSet<Version> Versions
        {
            get { return this._Versions ?? (this._Versions = base.CreateObjectSet<Version>("Versions")); }
        }
        private ObjectSet<Version> _Versions;

        #endregion
    }
}
