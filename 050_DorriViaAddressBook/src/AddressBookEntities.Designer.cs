namespace DorriVia.AddressBook
{
    using System;
    using System.Data.Objects;
    using System.Data.EntityClient;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Xml.Serialization;
    using System.Runtime.Serialization;

    /// <summary>
    /// There are no comments for Model.Person in the schema.
    /// </summary>
    /// <KeyProperties>
    /// PersonId
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Person")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Person : EntityObject
    {
        /// <summary>
        /// Create a new Person object.
        /// </summary>
        /// <param name="personId">Initial value of the PersonId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="sortAs">Initial value of the SortAs property.</param>
        /// <param name="jobTitle">Initial value of the JobTitle property.</param>
        /// <param name="department">Initial value of the Department property.</param>
        /// <param name="businessPhone">Initial value of the BusinessPhone property.</param>
        /// <param name="businessFax">Initial value of the BusinessFax property.</param>
        /// <param name="businessPhoneExtension">Initial value of the BusinessPhoneExtension property.</param>
        /// <param name="mobilePhone">Initial value of the MobilePhone property.</param>
        /// <param name="otherPhone1">Initial value of the OtherPhone1 property.</param>
        /// <param name="otherPhone2">Initial value of the OtherPhone2 property.</param>
        /// <param name="otherPhone3">Initial value of the OtherPhone3 property.</param>
        /// <param name="emailAddress">Initial value of the EmailAddress property.</param>
        /// <param name="webAddress">Initial value of the WebAddress property.</param>
        /// <param name="isInactive">Initial value of the IsInactive property.</param>
        /// <param name="note">Initial value of the Note property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Person CreatePerson(global::System.Guid personId, global::System.String name, global::System.String sortAs, global::System.String jobTitle, global::System.String department, global::System.String businessPhone, global::System.String businessFax, global::System.String businessPhoneExtension, global::System.String mobilePhone, global::System.String otherPhone1, global::System.String otherPhone2, global::System.String otherPhone3, global::System.String emailAddress, global::System.String webAddress, global::System.Boolean isInactive, global::System.String note, global::System.DateTime auditDate, global::System.String auditName)
        {
            Person person = new Person();
            person.PersonId = personId;
            person.Name = name;
            person.SortAs = sortAs;
            person.JobTitle = jobTitle;
            person.Department = department;
            person.BusinessPhone = businessPhone;
            person.BusinessFax = businessFax;
            person.BusinessPhoneExtension = businessPhoneExtension;
            person.MobilePhone = mobilePhone;
            person.OtherPhone1 = otherPhone1;
            person.OtherPhone2 = otherPhone2;
            person.OtherPhone3 = otherPhone3;
            person.EmailAddress = emailAddress;
            person.WebAddress = webAddress;
            person.IsInactive = isInactive;
            person.Note = note;
            person.AuditDate = auditDate;
            person.AuditName = auditName;
            return person;
        }
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for PersonId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid PersonId
        {
            get
            {
                return this._PersonId;
            }
            set
            {
                if (this._PersonId != value)
                {
                    this.OnPersonIdChanging(value);
                    this.ReportPropertyChanging("PersonId");
                    this._PersonId = StructuralObject.SetValidValue(value, "PersonId");
                    this.ReportPropertyChanged("PersonId");
                    this.OnPersonIdChanged();
                }
            }
        }
        private global::System.Guid _PersonId;
        partial void OnPersonIdChanging(global::System.Guid value);
        partial void OnPersonIdChanged();
    
        /// <summary>
        /// There are no comments for CompanyId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> CompanyId
        {
            get
            {
                return this._CompanyId;
            }
            set
            {
                this.OnCompanyIdChanging(value);
                this.ReportPropertyChanging("CompanyId");
                this._CompanyId = StructuralObject.SetValidValue(value, "CompanyId");
                this.ReportPropertyChanged("CompanyId");
                this.OnCompanyIdChanged();
            }
        }
        private Nullable<global::System.Guid> _CompanyId;
        partial void OnCompanyIdChanging(Nullable<global::System.Guid> value);
        partial void OnCompanyIdChanged();
    
        /// <summary>
        /// There are no comments for PersonAddressId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> PersonAddressId
        {
            get
            {
                return this._PersonAddressId;
            }
            set
            {
                this.OnPersonAddressIdChanging(value);
                this.ReportPropertyChanging("PersonAddressId");
                this._PersonAddressId = StructuralObject.SetValidValue(value, "PersonAddressId");
                this.ReportPropertyChanged("PersonAddressId");
                this.OnPersonAddressIdChanged();
            }
        }
        private Nullable<global::System.Int32> _PersonAddressId;
        partial void OnPersonAddressIdChanging(Nullable<global::System.Int32> value);
        partial void OnPersonAddressIdChanged();
    
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.OnNameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged()
        {
            this.OnPropertyChanged("DefaultSortAs");
            this.OnPropertyChanged("SortAsCanBeReset");
        }
    
        /// <summary>
        /// There are no comments for SortAs in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String SortAs
        {
            get
            {
                return this._SortAs;
            }
            set
            {
                this.OnSortAsChanging(value);
                this.ReportPropertyChanging("SortAs");
                this._SortAs = StructuralObject.SetValidValue(value, false, "SortAs");
                this.ReportPropertyChanged("SortAs");
                this.OnSortAsChanged();
            }
        }
        private global::System.String _SortAs;
        partial void OnSortAsChanging(global::System.String value);
        partial void OnSortAsChanged()
        {
            this.OnPropertyChanged("SortAsCanBeReset");
        }
    
        /// <summary>
        /// There are no comments for JobTitle in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String JobTitle
        {
            get
            {
                return this._JobTitle;
            }
            set
            {
                this.OnJobTitleChanging(value);
                this.ReportPropertyChanging("JobTitle");
                this._JobTitle = StructuralObject.SetValidValue(value, false, "JobTitle");
                this.ReportPropertyChanged("JobTitle");
                this.OnJobTitleChanged();
            }
        }
        private global::System.String _JobTitle;
        partial void OnJobTitleChanging(global::System.String value);
        partial void OnJobTitleChanged();
    
        /// <summary>
        /// There are no comments for Department in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Department
        {
            get
            {
                return this._Department;
            }
            set
            {
                this.OnDepartmentChanging(value);
                this.ReportPropertyChanging("Department");
                this._Department = StructuralObject.SetValidValue(value, false, "Department");
                this.ReportPropertyChanged("Department");
                this.OnDepartmentChanged();
            }
        }
        private global::System.String _Department;
        partial void OnDepartmentChanging(global::System.String value);
        partial void OnDepartmentChanged();
    
        /// <summary>
        /// There are no comments for BusinessPhone in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String BusinessPhone
        {
            get
            {
                return this._BusinessPhone;
            }
            set
            {
                this.OnBusinessPhoneChanging(value);
                this.ReportPropertyChanging("BusinessPhone");
                this._BusinessPhone = StructuralObject.SetValidValue(value, false, "BusinessPhone");
                this.ReportPropertyChanged("BusinessPhone");
                this.OnBusinessPhoneChanged();
            }
        }
        private global::System.String _BusinessPhone;
        partial void OnBusinessPhoneChanging(global::System.String value);
        partial void OnBusinessPhoneChanged();
    
        /// <summary>
        /// There are no comments for BusinessFax in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String BusinessFax
        {
            get
            {
                return this._BusinessFax;
            }
            set
            {
                this.OnBusinessFaxChanging(value);
                this.ReportPropertyChanging("BusinessFax");
                this._BusinessFax = StructuralObject.SetValidValue(value, false, "BusinessFax");
                this.ReportPropertyChanged("BusinessFax");
                this.OnBusinessFaxChanged();
            }
        }
        private global::System.String _BusinessFax;
        partial void OnBusinessFaxChanging(global::System.String value);
        partial void OnBusinessFaxChanged();
    
        /// <summary>
        /// There are no comments for BusinessPhoneExtension in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String BusinessPhoneExtension
        {
            get
            {
                return this._BusinessPhoneExtension;
            }
            set
            {
                this.OnBusinessPhoneExtensionChanging(value);
                this.ReportPropertyChanging("BusinessPhoneExtension");
                this._BusinessPhoneExtension = StructuralObject.SetValidValue(value, false, "BusinessPhoneExtension");
                this.ReportPropertyChanged("BusinessPhoneExtension");
                this.OnBusinessPhoneExtensionChanged();
            }
        }
        private global::System.String _BusinessPhoneExtension;
        partial void OnBusinessPhoneExtensionChanging(global::System.String value);
        partial void OnBusinessPhoneExtensionChanged();
    
        /// <summary>
        /// There are no comments for MobilePhone in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String MobilePhone
        {
            get
            {
                return this._MobilePhone;
            }
            set
            {
                this.OnMobilePhoneChanging(value);
                this.ReportPropertyChanging("MobilePhone");
                this._MobilePhone = StructuralObject.SetValidValue(value, false, "MobilePhone");
                this.ReportPropertyChanged("MobilePhone");
                this.OnMobilePhoneChanged();
            }
        }
        private global::System.String _MobilePhone;
        partial void OnMobilePhoneChanging(global::System.String value);
        partial void OnMobilePhoneChanged();
    
        /// <summary>
        /// There are no comments for OtherPhone1 in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String OtherPhone1
        {
            get
            {
                return this._OtherPhone1;
            }
            set
            {
                this.OnOtherPhone1Changing(value);
                this.ReportPropertyChanging("OtherPhone1");
                this._OtherPhone1 = StructuralObject.SetValidValue(value, false, "OtherPhone1");
                this.ReportPropertyChanged("OtherPhone1");
                this.OnOtherPhone1Changed();
            }
        }
        private global::System.String _OtherPhone1;
        partial void OnOtherPhone1Changing(global::System.String value);
        partial void OnOtherPhone1Changed();
    
        /// <summary>
        /// There are no comments for OtherPhone2 in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String OtherPhone2
        {
            get
            {
                return this._OtherPhone2;
            }
            set
            {
                this.OnOtherPhone2Changing(value);
                this.ReportPropertyChanging("OtherPhone2");
                this._OtherPhone2 = StructuralObject.SetValidValue(value, false, "OtherPhone2");
                this.ReportPropertyChanged("OtherPhone2");
                this.OnOtherPhone2Changed();
            }
        }
        private global::System.String _OtherPhone2;
        partial void OnOtherPhone2Changing(global::System.String value);
        partial void OnOtherPhone2Changed();
    
        /// <summary>
        /// There are no comments for OtherPhone3 in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String OtherPhone3
        {
            get
            {
                return this._OtherPhone3;
            }
            set
            {
                this.OnOtherPhone3Changing(value);
                this.ReportPropertyChanging("OtherPhone3");
                this._OtherPhone3 = StructuralObject.SetValidValue(value, false, "OtherPhone3");
                this.ReportPropertyChanged("OtherPhone3");
                this.OnOtherPhone3Changed();
            }
        }
        private global::System.String _OtherPhone3;
        partial void OnOtherPhone3Changing(global::System.String value);
        partial void OnOtherPhone3Changed();
    
        /// <summary>
        /// There are no comments for EmailAddress in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String EmailAddress
        {
            get
            {
                return this._EmailAddress;
            }
            set
            {
                this.OnEmailAddressChanging(value);
                this.ReportPropertyChanging("EmailAddress");
                this._EmailAddress = StructuralObject.SetValidValue(value, false, "EmailAddress");
                this.ReportPropertyChanged("EmailAddress");
                this.OnEmailAddressChanged();
            }
        }
        private global::System.String _EmailAddress;
        partial void OnEmailAddressChanging(global::System.String value);
        partial void OnEmailAddressChanged();
    
        /// <summary>
        /// There are no comments for WebAddress in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String WebAddress
        {
            get
            {
                return this._WebAddress;
            }
            set
            {
                this.OnWebAddressChanging(value);
                this.ReportPropertyChanging("WebAddress");
                this._WebAddress = StructuralObject.SetValidValue(value, false, "WebAddress");
                this.ReportPropertyChanged("WebAddress");
                this.OnWebAddressChanged();
            }
        }
        private global::System.String _WebAddress;
        partial void OnWebAddressChanging(global::System.String value);
        partial void OnWebAddressChanged();
    
        /// <summary>
        /// There are no comments for IsInactive in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsInactive
        {
            get
            {
                return this._IsInactive;
            }
            set
            {
                this.OnIsInactiveChanging(value);
                this.ReportPropertyChanging("IsInactive");
                this._IsInactive = StructuralObject.SetValidValue(value, "IsInactive");
                this.ReportPropertyChanged("IsInactive");
                this.OnIsInactiveChanged();
            }
        }
        private global::System.Boolean _IsInactive;
        partial void OnIsInactiveChanging(global::System.Boolean value);
        partial void OnIsInactiveChanged();
    
        /// <summary>
        /// There are no comments for Note in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Note
        {
            get
            {
                return this._Note;
            }
            set
            {
                this.OnNoteChanging(value);
                this.ReportPropertyChanging("Note");
                this._Note = StructuralObject.SetValidValue(value, false, "Note");
                this.ReportPropertyChanged("Note");
                this.OnNoteChanged();
            }
        }
        private global::System.String _Note;
        partial void OnNoteChanging(global::System.String value);
        partial void OnNoteChanged();
    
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
                this.OnAuditDateChanging(value);
                this.ReportPropertyChanging("AuditDate");
                this._AuditDate = StructuralObject.SetValidValue(value, "AuditDate");
                this.ReportPropertyChanged("AuditDate");
                this.OnAuditDateChanged();
            }
        }
        private global::System.DateTime _AuditDate;
        partial void OnAuditDateChanging(global::System.DateTime value);
        partial void OnAuditDateChanged();
    
        /// <summary>
        /// There are no comments for AuditName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AuditName
        {
            get
            {
                return this._AuditName;
            }
            set
            {
                this.OnAuditNameChanging(value);
                this.ReportPropertyChanging("AuditName");
                this._AuditName = StructuralObject.SetValidValue(value, false, "AuditName");
                this.ReportPropertyChanged("AuditName");
                this.OnAuditNameChanged();
            }
        }
        private global::System.String _AuditName;
        partial void OnAuditNameChanging(global::System.String value);
        partial void OnAuditNameChanged();
    
        /// <summary>
        /// There are no comments for IsPrimaryEstimatingContact in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsPrimaryEstimatingContact
        {
            get
            {
                return this._IsPrimaryEstimatingContact;
            }
            set
            {
                this.OnIsPrimaryEstimatingContactChanging(value);
                this.ReportPropertyChanging("IsPrimaryEstimatingContact");
                this._IsPrimaryEstimatingContact = StructuralObject.SetValidValue(value, "IsPrimaryEstimatingContact");
                this.ReportPropertyChanged("IsPrimaryEstimatingContact");
                this.OnIsPrimaryEstimatingContactChanged();
            }
        }
        private global::System.Boolean _IsPrimaryEstimatingContact;
        partial void OnIsPrimaryEstimatingContactChanging(global::System.Boolean value);
        partial void OnIsPrimaryEstimatingContactChanged();
    
        /// <summary>
        /// There are no comments for RowUpdatedStamp in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] RowUpdatedStamp
        {
            get
            {
                return StructuralObject.GetValidValue(this._RowUpdatedStamp);
            }
            set
            {
                this.OnRowUpdatedStampChanging(value);
                this.ReportPropertyChanging("RowUpdatedStamp");
                this._RowUpdatedStamp = StructuralObject.SetValidValue(value, true, "RowUpdatedStamp");
                this.ReportPropertyChanged("RowUpdatedStamp");
                this.OnRowUpdatedStampChanged();
            }
        }
        private global::System.Byte[] _RowUpdatedStamp;
        partial void OnRowUpdatedStampChanging(global::System.Byte[] value);
        partial void OnRowUpdatedStampChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Address", "Address")]
        public Address Address
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Person_Address", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Person_Address", "Address").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> AddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Person_Address", "Address");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Person_Address", "Address", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Company", "Company")]
        public Company Company
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_Person_Company", "Company").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_Person_Company", "Company").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Company> CompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_Person_Company", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Company>("Model.FK_Person_Company", "Company", value);
                }
            }
        }

        #endregion
    
        #region Custom Code

        /// <summary>
        /// A default &quot;Sort As&quot; based on the persons name.
        /// </summary>
        public string DefaultSortAs {
            get
            {
                return (this.Name.Length > 50) ? this.Name.Substring(0,50) : this.Name;
            }
        }

        /// <summary>
        /// Determines whether the "Sort As" value differs from the default and can therefore be reset.
        /// </summary>
        public bool SortAsCanBeReset {
            get
            {
                return this.SortAs != this.DefaultSortAs;
            } 
        }

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                @"Name='{0}', PersonId='{1}'",
                this.Name,
                this.PersonId);
        }
        #endregion
    }

    /// <summary>
    /// There are no comments for Model.Region in the schema.
    /// </summary>
    /// <KeyProperties>
    /// RegionId
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Region")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Region : EntityObject
    {
        /// <summary>
        /// Create a new Region object.
        /// </summary>
        /// <param name="regionId">Initial value of the RegionId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Region CreateRegion(global::System.Int32 regionId, global::System.String name, global::System.DateTime auditDate, global::System.String auditName)
        {
            Region region = new Region();
            region.RegionId = regionId;
            region.Name = name;
            region.AuditDate = auditDate;
            region.AuditName = auditName;
            return region;
        }
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for RegionId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 RegionId
        {
            get
            {
                return this._RegionId;
            }
            set
            {
                if (this._RegionId != value)
                {
                    this.OnRegionIdChanging(value);
                    this.ReportPropertyChanging("RegionId");
                    this._RegionId = StructuralObject.SetValidValue(value, "RegionId");
                    this.ReportPropertyChanged("RegionId");
                    this.OnRegionIdChanged();
                }
            }
        }
        private global::System.Int32 _RegionId;
        partial void OnRegionIdChanging(global::System.Int32 value);
        partial void OnRegionIdChanged();
    
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.OnNameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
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
                this.OnAuditDateChanging(value);
                this.ReportPropertyChanging("AuditDate");
                this._AuditDate = StructuralObject.SetValidValue(value, "AuditDate");
                this.ReportPropertyChanged("AuditDate");
                this.OnAuditDateChanged();
            }
        }
        private global::System.DateTime _AuditDate;
        partial void OnAuditDateChanging(global::System.DateTime value);
        partial void OnAuditDateChanged();
    
        /// <summary>
        /// There are no comments for AuditName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AuditName
        {
            get
            {
                return this._AuditName;
            }
            set
            {
                this.OnAuditNameChanging(value);
                this.ReportPropertyChanging("AuditName");
                this._AuditName = StructuralObject.SetValidValue(value, false, "AuditName");
                this.ReportPropertyChanged("AuditName");
                this.OnAuditNameChanged();
            }
        }
        private global::System.String _AuditName;
        partial void OnAuditNameChanging(global::System.String value);
        partial void OnAuditNameChanged();
    
        /// <summary>
        /// There are no comments for RowUpdatedStamp in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] RowUpdatedStamp
        {
            get
            {
                return StructuralObject.GetValidValue(this._RowUpdatedStamp);
            }
            set
            {
                this.OnRowUpdatedStampChanging(value);
                this.ReportPropertyChanging("RowUpdatedStamp");
                this._RowUpdatedStamp = StructuralObject.SetValidValue(value, true, "RowUpdatedStamp");
                this.ReportPropertyChanged("RowUpdatedStamp");
                this.OnRowUpdatedStampChanged();
            }
        }
        private global::System.Byte[] _RowUpdatedStamp;
        partial void OnRowUpdatedStampChanging(global::System.Byte[] value);
        partial void OnRowUpdatedStampChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Region", "Company")]
        public global::System.Data.Objects.DataClasses.EntityCollection<Company> Companies
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Region", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Region", "Company", value);
                }
            }
        }

        #endregion
    
        #region Custom Code

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                @"Name='{0}', RegionId='{1}'",
                this.Name,
                this.RegionId);
        }
        #endregion
    }

    /// <summary>
    /// There are no comments for Model.Trade in the schema.
    /// </summary>
    /// <KeyProperties>
    /// TradeId
    /// </KeyProperties>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Trade")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class Trade : EntityObject
    {
        /// <summary>
        /// Create a new Trade object.
        /// </summary>
        /// <param name="tradeId">Initial value of the TradeId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Trade CreateTrade(global::System.Int32 tradeId, global::System.String name, global::System.DateTime auditDate, global::System.String auditName)
        {
            Trade trade = new Trade();
            trade.TradeId = tradeId;
            trade.Name = name;
            trade.AuditDate = auditDate;
            trade.AuditName = auditName;
            return trade;
        }
        #region Primitive Properties
    
        /// <summary>
        /// There are no comments for TradeId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TradeId
        {
            get
            {
                return this._TradeId;
            }
            set
            {
                if (this._TradeId != value)
                {
                    this.OnTradeIdChanging(value);
                    this.ReportPropertyChanging("TradeId");
                    this._TradeId = StructuralObject.SetValidValue(value, "TradeId");
                    this.ReportPropertyChanged("TradeId");
                    this.OnTradeIdChanged();
                }
            }
        }
        private global::System.Int32 _TradeId;
        partial void OnTradeIdChanging(global::System.Int32 value);
        partial void OnTradeIdChanged();
    
        /// <summary>
        /// There are no comments for Name in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.OnNameChanging(value);
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false, "Name");
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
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
                this.OnAuditDateChanging(value);
                this.ReportPropertyChanging("AuditDate");
                this._AuditDate = StructuralObject.SetValidValue(value, "AuditDate");
                this.ReportPropertyChanged("AuditDate");
                this.OnAuditDateChanged();
            }
        }
        private global::System.DateTime _AuditDate;
        partial void OnAuditDateChanging(global::System.DateTime value);
        partial void OnAuditDateChanged();
    
        /// <summary>
        /// There are no comments for AuditName in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String AuditName
        {
            get
            {
                return this._AuditName;
            }
            set
            {
                this.OnAuditNameChanging(value);
                this.ReportPropertyChanging("AuditName");
                this._AuditName = StructuralObject.SetValidValue(value, false, "AuditName");
                this.ReportPropertyChanged("AuditName");
                this.OnAuditNameChanged();
            }
        }
        private global::System.String _AuditName;
        partial void OnAuditNameChanging(global::System.String value);
        partial void OnAuditNameChanged();
    
        /// <summary>
        /// There are no comments for RowUpdatedStamp in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Byte[] RowUpdatedStamp
        {
            get
            {
                return StructuralObject.GetValidValue(this._RowUpdatedStamp);
            }
            set
            {
                this.OnRowUpdatedStampChanging(value);
                this.ReportPropertyChanging("RowUpdatedStamp");
                this._RowUpdatedStamp = StructuralObject.SetValidValue(value, true, "RowUpdatedStamp");
                this.ReportPropertyChanged("RowUpdatedStamp");
                this.OnRowUpdatedStampChanged();
            }
        }
        private global::System.Byte[] _RowUpdatedStamp;
        partial void OnRowUpdatedStampChanging(global::System.Byte[] value);
        partial void OnRowUpdatedStampChanged();

        #endregion

        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_TradeId", "CompanyTrade")]
        public global::System.Data.Objects.DataClasses.EntityCollection<CompanyTrade> CompanyTrades
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_TradeId", "CompanyTrade");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_TradeId", "CompanyTrade", value);
                }
            }
        }

        #endregion
    
        #region Custom Code

        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                @"Name='{0}', TradeId='{1}'",
                this.Name,
                this.TradeId);
        }
        #endregion
    }
}
