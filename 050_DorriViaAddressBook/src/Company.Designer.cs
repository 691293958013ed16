#pragma warning disable 1591

namespace DorriVia.AddressBook
{
    using System;
    using System.ComponentModel;
    using System.Data.EntityClient;
    using System.Data.Objects.DataClasses;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    
    /// <summary>
    /// There are no comments for DorriVia.AddressBook.Company in the schema.
    /// </summary>
    /// <KeyProperties>
    /// CompanyId
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Company")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Company : EntityObject
    {
        #region Factory Method
        
        /// <summary>
        /// Create a new Company object.
        /// </summary>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="sortAs">Initial value of the SortAs property.</param>
        /// <param name="location">Initial value of the Location property.</param>
        /// <param name="primaryPhone">Initial value of the PrimaryPhone property.</param>
        /// <param name="otherPhone">Initial value of the OtherPhone property.</param>
        /// <param name="primaryFax">Initial value of the PrimaryFax property.</param>
        /// <param name="emailAddress">Initial value of the EmailAddress property.</param>
        /// <param name="webAddress">Initial value of the WebAddress property.</param>
        /// <param name="isMinorityBusinessEnterprise">Initial value of the IsMinorityBusinessEnterprise property.</param>
        /// <param name="isWomenBusinessEnterprise">Initial value of the IsWomenBusinessEnterprise property.</param>
        /// <param name="isSmallBusinessEnterprise">Initial value of the IsSmallBusinessEnterprise property.</param>
        /// <param name="isDisadvantagedBusinessEnterprise">Initial value of the IsDisadvantagedBusinessEnterprise property.</param>
        /// <param name="isVeteranBusinessEnterprise">Initial value of the IsVeteranBusinessEnterprise property.</param>
        /// <param name="isInactive">Initial value of the IsInactive property.</param>
        /// <param name="note">Initial value of the Note property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Company CreateCompany(global::System.Guid companyId, string name, string sortAs, string location, string primaryPhone, string otherPhone, string primaryFax, string emailAddress, string webAddress, bool isMinorityBusinessEnterprise, bool isWomenBusinessEnterprise, bool isSmallBusinessEnterprise, bool isDisadvantagedBusinessEnterprise, bool isVeteranBusinessEnterprise, bool isInactive, string note, global::System.DateTime auditDate, string auditName)
        {
            Company company = new Company();
            company.CompanyId = companyId;
            company.Name = name;
            company.SortAs = sortAs;
            company.Location = location;
            company.PrimaryPhone = primaryPhone;
            company.OtherPhone = otherPhone;
            company.PrimaryFax = primaryFax;
            company.EmailAddress = emailAddress;
            company.WebAddress = webAddress;
            company.IsMinorityBusinessEnterprise = isMinorityBusinessEnterprise;
            company.IsWomenBusinessEnterprise = isWomenBusinessEnterprise;
            company.IsSmallBusinessEnterprise = isSmallBusinessEnterprise;
            company.IsDisadvantagedBusinessEnterprise = isDisadvantagedBusinessEnterprise;
            company.IsVeteranBusinessEnterprise = isVeteranBusinessEnterprise;
            company.IsInactive = isInactive;
            company.Note = note;
            company.AuditDate = auditDate;
            company.AuditName = auditName;
            return company;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// There are no comments for CompanyId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid CompanyId
        {
            get
            {
                return this._CompanyId;
            }
            set
            {
                if (this._CompanyId != value)
                {
                    this.ReportPropertyChanging("CompanyId");
                    this._CompanyId = StructuralObject.SetValidValue(value, "CompanyId");
                    this.ReportPropertyChanged("CompanyId");
                }
            }
        }
        private global::System.Guid _CompanyId;
        
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private string _Name;
        private void OnNameChanged()
        {
            this.OnPropertyChanged("DefaultSortAs");
            this.OnPropertyChanged("SortAsCanBeReset");
        }
        
        /// <summary>
        /// There are no comments for SortAs in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string SortAs
        {
            get
            {
                return this._SortAs;
            }
            set
            {
                this.ReportPropertyChanging("SortAs");
                this._SortAs = StructuralObject.SetValidValue(value, false, "SortAs");
                this.ReportPropertyChanged("SortAs");
                this.OnSortAsChanged();
            }
        }
        private string _SortAs;
        private void OnSortAsChanged()
        {
            this.OnPropertyChanged("SortAsCanBeReset");
        }
        
        /// <summary>
        /// There are no comments for RegionId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> RegionId
        {
            get
            {
                return this._RegionId;
            }
            set
            {
                this.ReportPropertyChanging("RegionId");
                this._RegionId = StructuralObject.SetValidValue(value, "RegionId");
                this.ReportPropertyChanged("RegionId");
            }
        }
        private Nullable<int> _RegionId;
        
        /// <summary>
        /// There are no comments for Location in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Location
        {
            get
            {
                return this._Location;
            }
            set
            {
                this.ReportPropertyChanging("Location");
                this._Location = StructuralObject.SetValidValue(value, false, "Location");
                this.ReportPropertyChanged("Location");
            }
        }
        private string _Location;
        
        /// <summary>
        /// There are no comments for PrimaryPhone in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PrimaryPhone
        {
            get
            {
                return this._PrimaryPhone;
            }
            set
            {
                this.ReportPropertyChanging("PrimaryPhone");
                this._PrimaryPhone = StructuralObject.SetValidValue(value, false, "PrimaryPhone");
                this.ReportPropertyChanged("PrimaryPhone");
            }
        }
        private string _PrimaryPhone;
        
        /// <summary>
        /// There are no comments for OtherPhone in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string OtherPhone
        {
            get
            {
                return this._OtherPhone;
            }
            set
            {
                this.ReportPropertyChanging("OtherPhone");
                this._OtherPhone = StructuralObject.SetValidValue(value, false, "OtherPhone");
                this.ReportPropertyChanged("OtherPhone");
            }
        }
        private string _OtherPhone;
        
        /// <summary>
        /// There are no comments for PrimaryFax in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PrimaryFax
        {
            get
            {
                return this._PrimaryFax;
            }
            set
            {
                this.ReportPropertyChanging("PrimaryFax");
                this._PrimaryFax = StructuralObject.SetValidValue(value, false, "PrimaryFax");
                this.ReportPropertyChanged("PrimaryFax");
            }
        }
        private string _PrimaryFax;
        
        /// <summary>
        /// There are no comments for EmailAddress in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                this.ReportPropertyChanging("EmailAddress");
                this._EmailAddress = StructuralObject.SetValidValue(value, false, "EmailAddress");
                this.ReportPropertyChanged("EmailAddress");
            }
        }
        private string _EmailAddress;
        
        /// <summary>
        /// There are no comments for WebAddress in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string WebAddress
        {
            get
            {
                return this._WebAddress;
            }
            set
            {
                this.ReportPropertyChanging("WebAddress");
                this._WebAddress = StructuralObject.SetValidValue(value, false, "WebAddress");
                this.ReportPropertyChanged("WebAddress");
            }
        }
        private string _WebAddress;
        
        /// <summary>
        /// There are no comments for ShippingAddressId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> ShippingAddressId
        {
            get
            {
                return this._ShippingAddressId;
            }
            set
            {
                this.ReportPropertyChanging("ShippingAddressId");
                this._ShippingAddressId = StructuralObject.SetValidValue(value, "ShippingAddressId");
                this.ReportPropertyChanged("ShippingAddressId");
            }
        }
        private Nullable<int> _ShippingAddressId;
        
        /// <summary>
        /// There are no comments for RemittanceAddressId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> RemittanceAddressId
        {
            get
            {
                return this._RemittanceAddressId;
            }
            set
            {
                this.ReportPropertyChanging("RemittanceAddressId");
                this._RemittanceAddressId = StructuralObject.SetValidValue(value, "RemittanceAddressId");
                this.ReportPropertyChanged("RemittanceAddressId");
            }
        }
        private Nullable<int> _RemittanceAddressId;
        
        /// <summary>
        /// There are no comments for StreetAddressId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> StreetAddressId
        {
            get
            {
                return this._StreetAddressId;
            }
            set
            {
                this.ReportPropertyChanging("StreetAddressId");
                this._StreetAddressId = StructuralObject.SetValidValue(value, "StreetAddressId");
                this.ReportPropertyChanged("StreetAddressId");
            }
        }
        private Nullable<int> _StreetAddressId;

        /// <summary>
        /// There are no comments for OtherAddressId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> OtherAddressId
        {
            get
            {
                return this._OtherAddressId;
            }
            set
            {
                this.ReportPropertyChanging("OtherAddressId");
                this._OtherAddressId = StructuralObject.SetValidValue(value, "OtherAddressId");
                this.ReportPropertyChanged("OtherAddressId");
            }
        }
        private Nullable<int> _OtherAddressId;

        /// <summary>
        /// There are no comments for IsMinorityBusinessEnterprise in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsMinorityBusinessEnterprise
        {
            get
            {
                return this._IsMinorityBusinessEnterprise;
            }
            set
            {
                this.ReportPropertyChanging("IsMinorityBusinessEnterprise");
                this._IsMinorityBusinessEnterprise = StructuralObject.SetValidValue(value, "IsMinorityBusinessEnterprise");
                this.ReportPropertyChanged("IsMinorityBusinessEnterprise");
            }
        }
        private bool _IsMinorityBusinessEnterprise;
        
        /// <summary>
        /// There are no comments for IsWomenBusinessEnterprise in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsWomenBusinessEnterprise
        {
            get
            {
                return this._IsWomenBusinessEnterprise;
            }
            set
            {
                this.ReportPropertyChanging("IsWomenBusinessEnterprise");
                this._IsWomenBusinessEnterprise = StructuralObject.SetValidValue(value, "IsWomenBusinessEnterprise");
                this.ReportPropertyChanged("IsWomenBusinessEnterprise");
            }
        }
        private bool _IsWomenBusinessEnterprise;
        
        /// <summary>
        /// There are no comments for IsSmallBusinessEnterprise in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsSmallBusinessEnterprise
        {
            get
            {
                return this._IsSmallBusinessEnterprise;
            }
            set
            {
                this.ReportPropertyChanging("IsSmallBusinessEnterprise");
                this._IsSmallBusinessEnterprise = StructuralObject.SetValidValue(value, "IsSmallBusinessEnterprise");
                this.ReportPropertyChanged("IsSmallBusinessEnterprise");
            }
        }
        private bool _IsSmallBusinessEnterprise;
        
        /// <summary>
        /// There are no comments for IsDisadvantagedBusinessEnterprise in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsDisadvantagedBusinessEnterprise
        {
            get
            {
                return this._IsDisadvantagedBusinessEnterprise;
            }
            set
            {
                this.ReportPropertyChanging("IsDisadvantagedBusinessEnterprise");
                this._IsDisadvantagedBusinessEnterprise = StructuralObject.SetValidValue(value, "IsDisadvantagedBusinessEnterprise");
                this.ReportPropertyChanged("IsDisadvantagedBusinessEnterprise");
            }
        }
        private bool _IsDisadvantagedBusinessEnterprise;
        
        /// <summary>
        /// There are no comments for IsVeteranBusinessEnterprise in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsVeteranBusinessEnterprise
        {
            get
            {
                return this._IsVeteranBusinessEnterprise;
            }
            set
            {
                this.ReportPropertyChanging("IsVeteranBusinessEnterprise");
                this._IsVeteranBusinessEnterprise = StructuralObject.SetValidValue(value, "IsVeteranBusinessEnterprise");
                this.ReportPropertyChanged("IsVeteranBusinessEnterprise");
            }
        }
        private bool _IsVeteranBusinessEnterprise;
        
        /// <summary>
        /// There are no comments for IsInactive in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsInactive
        {
            get
            {
                return this._IsInactive;
            }
            set
            {
                this.ReportPropertyChanging("IsInactive");
                this._IsInactive = StructuralObject.SetValidValue(value, "IsInactive");
                this.ReportPropertyChanged("IsInactive");
            }
        }
        private bool _IsInactive;
        
        /// <summary>
        /// There are no comments for Note in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                this.ReportPropertyChanging("Note");
                this._Note = StructuralObject.SetValidValue(value, false, "Note");
                this.ReportPropertyChanged("Note");
            }
        }
        private string _Note;
        
        /// <summary>
        /// There are no comments for AuditDate in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate
        {
            get
            {
                return this._AuditDate;
            }
            set
            {
                this.ReportPropertyChanging("AuditDate");
                this._AuditDate = StructuralObject.SetValidValue(value, "AuditDate");
                this.ReportPropertyChanged("AuditDate");
            }
        }
        private global::System.DateTime _AuditDate;
        
        /// <summary>
        /// There are no comments for AuditName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AuditName
        {
            get
            {
                return this._AuditName;
            }
            set
            {
                this.ReportPropertyChanging("AuditName");
                this._AuditName = StructuralObject.SetValidValue(value, false, "AuditName");
                this.ReportPropertyChanged("AuditName");
            }
        }
        private string _AuditName;
        
        /// <summary>
        /// There are no comments for RowUpdatedStamp in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp
        {
            get
            {
                return StructuralObject.GetValidValue(this._RowUpdatedStamp);
            }
            set
            {
                this.ReportPropertyChanging("RowUpdatedStamp");
                this._RowUpdatedStamp = StructuralObject.SetValidValue(value, true, "RowUpdatedStamp");
                this.ReportPropertyChanged("RowUpdatedStamp");
            }
        }
        private byte[] _RowUpdatedStamp;

        #endregion

        #region Navigation Properties
        
        /// <summary>
        /// There are no comments for ShippingAddress in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address", "Address")]
        public Address ShippingAddress
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address", "Address").Value = value;
            }
        }
        /// <summary>
        /// Deprecated Method for setting the association 'FK_Company_Address'. Use the navigation property instead of the EntityReference property if possible.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> ShippingAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address", "Address");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address", "Address", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for RemittanceAddress in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address1", "Address")]
        public Address RemittanceAddress
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address1", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address1", "Address").Value = value;
            }
        }
        /// <summary>
        /// Deprecated Method for setting the association 'FK_Company_Address1'. Use the navigation property instead of the EntityReference property if possible.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> RemittanceAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address1", "Address");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address1", "Address", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for StreetAddress in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address2", "Address")]
        public Address StreetAddress
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address2", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address2", "Address").Value = value;
            }
        }
        /// <summary>
        /// Deprecated Method for setting the association 'FK_Company_Address2'. Use the navigation property instead of the EntityReference property if possible.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> StreetAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address2", "Address");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address2", "Address", value);
                }
            }
        }

        /// <summary>
        /// There are no comments for OtherAddress in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address3", "Address")]
        public Address OtherAddress
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address3", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address3", "Address").Value = value;
            }
        }
        /// <summary>
        /// Deprecated Method for setting the association 'FK_Company_Address3'. Use the navigation property instead of the EntityReference property if possible.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> OtherAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address3", "Address");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address3", "Address", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for Region in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Region", "Region")]
        public Region Region
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("Model.FK_Company_Region", "Region").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("Model.FK_Company_Region", "Region").Value = value;
            }
        }
        /// <summary>
        /// Deprecated Method for setting the association 'FK_Company_Region'. Use the navigation property instead of the EntityReference property if possible.
        /// </summary>
        [Browsable(false)]
        [DataMemberAttribute()]
        public EntityReference<Region> RegionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("Model.FK_Company_Region", "Region");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Region>("Model.FK_Company_Region", "Region", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for CompanyTrades in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_Company", "CompanyTrade")]
        public EntityCollection<CompanyTrade> CompanyTrades
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_Company", "CompanyTrade");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_Company", "CompanyTrade", value);
                }
            }
        }
        
        /// <summary>
        /// There are no comments for People in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Company", "Person")]
        public EntityCollection<Person> People
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Person>("Model.FK_Person_Company", "Person");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Person>("Model.FK_Person_Company", "Person", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the default sort as.
        /// </summary>
        /// <value>The default sort as.</value>
        public string DefaultSortAs
        {
            get
            {
                string defaultSortAs;

                if (this.Name.TrimEnd(new[] { ' ' }).StartsWith(
                    "the ",
                    StringComparison.CurrentCultureIgnoreCase))
                {
                    var theSeg = this.Name.Substring(0, 3);
                    defaultSortAs = this.Name.Substring(4) + ", " + theSeg;
                }
                else
                {
                    defaultSortAs = this.Name;
                }

                if (defaultSortAs.Length > 50)
                {
                    return defaultSortAs.Substring(0, 50);
                }

                return defaultSortAs;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [sort as can be reset].
        /// </summary>
        /// <value><c>true</c> if [sort as can be reset]; otherwise, <c>false</c>.</value>
        public bool SortAsCanBeReset
        {
            get
            {
                return this.SortAs != this.DefaultSortAs;
            }
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "Name='{0}', CompanyId='{1}'", this.Name, this.CompanyId);
        }
    }
}

#pragma warning restore 1591
