namespace LanroTor.Data
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EbookDataModel", Name="BookGroup")]
    public partial class BookGroup : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMember()]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
            }
        }
        private string _Name;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> CategoryId
        {
            get
            {
                return this._CategoryId;
            }
            set
            {
                this.ReportPropertyChanging("CategoryId");
                this._CategoryId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryId");
            }
        }
        private Nullable<int> _CategoryId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> AuthorId
        {
            get
            {
                return this._AuthorId;
            }
            set
            {
                this.ReportPropertyChanging("AuthorId");
                this._AuthorId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AuthorId");
            }
        }
        private Nullable<int> _AuthorId;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string Publisher
        {
            get
            {
                return this._Publisher;
            }
            set
            {
                this.ReportPropertyChanging("Publisher");
                this._Publisher = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Publisher");
            }
        }
        private string _Publisher;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public Nullable<int> PublisherOfYear
        {
            get
            {
                return this._PublisherOfYear;
            }
            set
            {
                this.ReportPropertyChanging("PublisherOfYear");
                this._PublisherOfYear = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PublisherOfYear");
            }
        }
        private Nullable<int> _PublisherOfYear;

        #endregion


        #region Factory Method
        
        /// <summary>
        /// Create a new BookGroup object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static BookGroup CreateBookGroup(int id)
        {
            return new BookGroup() { Id = id };
        }

        #endregion

    }
}
