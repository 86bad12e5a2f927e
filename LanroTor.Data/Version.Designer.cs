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
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EbookDataModel", Name="Version")]
    public partial class Version : global::System.Data.Objects.DataClasses.EntityObject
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
        public string UpdateDate
        {
            get
            {
                return this._UpdateDate;
            }
            set
            {
                this.ReportPropertyChanging("UpdateDate");
                this._UpdateDate = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UpdateDate");
            }
        }
        private string _UpdateDate;
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMember()]
        public string UpdateLink
        {
            get
            {
                return this._UpdateLink;
            }
            set
            {
                this.ReportPropertyChanging("UpdateLink");
                this._UpdateLink = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("UpdateLink");
            }
        }
        private string _UpdateLink;

        #endregion


        #region Factory Method
        
        /// <summary>
        /// Create a new Version object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static Version CreateVersion(int id)
        {
            return new Version() { Id = id };
        }

        #endregion

    }
}
