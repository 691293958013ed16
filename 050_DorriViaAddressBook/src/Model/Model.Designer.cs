using System;
using System.ComponentModel;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DorriVia.AddressBook.Model {
    
    
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Person")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    public class Person : EntityObject {
        private System.Guid _PersonId;
        private Nullable<System.Guid> _CompanyId;
        private Nullable<int> _PersonAddressId;
        private string _Name;
        private string _SortAs;
        private string _JobTitle;
        private string _Department;
        private string _BusinessPhone;
        private string _BusinessFax;
        private string _BusinessPhoneExtension;
        private string _MobilePhone;
        private string _OtherPhone1;
        private string _OtherPhone2;
        private string _OtherPhone3;
        private string _EmailAddress;
        private string _WebAddress;
        private bool _IsInactive;
        private string _Note;
        private global::System.DateTime _AuditDate;
        private string _AuditName;
        private bool _IsPrimaryEstimatingContact;
        private byte[] _RowUpdatedStamp;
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
        public static Person CreatePerson(global::System.Guid personId, string name, string sortAs, string jobTitle, string department, string businessPhone, string businessFax, string businessPhoneExtension, string mobilePhone, string otherPhone1, string otherPhone2, string otherPhone3, string emailAddress, string webAddress, bool isInactive, string note, global::System.DateTime auditDate, string auditName) {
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
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid PersonId {
            get {
                return _PersonId;
            }
            set {
                if (_PersonId != value) {
                    ReportPropertyChanging("PersonId");
                    _PersonId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PersonId");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Guid> CompanyId {
            get {
                return _CompanyId;
            }
            set {
                ReportPropertyChanging("CompanyId");
                _CompanyId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CompanyId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> PersonAddressId {
            get {
                return _PersonAddressId;
            }
            set {
                ReportPropertyChanging("PersonAddressId");
                _PersonAddressId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PersonAddressId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private void OnNameChanged() {
            OnPropertyChanged("DefaultSortAs");
            OnPropertyChanged("SortAsCanBeReset");
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string SortAs {
            get {
                return _SortAs;
            }
            set {
                ReportPropertyChanging("SortAs");
                _SortAs = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SortAs");
                OnSortAsChanged();
            }
        }
        private void OnSortAsChanged()
        {
            OnPropertyChanged("SortAsCanBeReset");
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string JobTitle {
            get {
                return _JobTitle;
            }
            set {
                ReportPropertyChanging("JobTitle");
                _JobTitle = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("JobTitle");
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Department {
            get {
                return _Department;
            }
            set {
                ReportPropertyChanging("Department");
                _Department = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Department");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BusinessPhone {
            get {
                return _BusinessPhone;
            }
            set {
                ReportPropertyChanging("BusinessPhone");
                _BusinessPhone = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("BusinessPhone");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BusinessFax {
            get {
                return _BusinessFax;
            }
            set {
                ReportPropertyChanging("BusinessFax");
                _BusinessFax = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("BusinessFax");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string BusinessPhoneExtension {
            get {
                return _BusinessPhoneExtension;
            }
            set {
                ReportPropertyChanging("BusinessPhoneExtension");
                _BusinessPhoneExtension = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("BusinessPhoneExtension");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string MobilePhone {
            get {
                return _MobilePhone;
            }
            set {
                ReportPropertyChanging("MobilePhone");
                _MobilePhone = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("MobilePhone");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string OtherPhone1 {
            get {
                return _OtherPhone1;
            }
            set {
                ReportPropertyChanging("OtherPhone1");
                _OtherPhone1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("OtherPhone1");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string OtherPhone2 {
            get {
                return _OtherPhone2;
            }
            set {
                ReportPropertyChanging("OtherPhone2");
                _OtherPhone2 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("OtherPhone2");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string OtherPhone3 {
            get {
                return _OtherPhone3;
            }
            set {
                ReportPropertyChanging("OtherPhone3");
                _OtherPhone3 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("OtherPhone3");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string EmailAddress {
            get {
                return _EmailAddress;
            }
            set {
                ReportPropertyChanging("EmailAddress");
                _EmailAddress = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EmailAddress");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string WebAddress {
            get {
                return _WebAddress;
            }
            set {
                ReportPropertyChanging("WebAddress");
                _WebAddress = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("WebAddress");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsInactive {
            get {
                return _IsInactive;
            }
            set {
                ReportPropertyChanging("IsInactive");
                _IsInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsInactive");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Note {
            get {
                return _Note;
            }
            set {
                ReportPropertyChanging("Note");
                _Note = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Note");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate {
            get {
                return _AuditDate;
            }
            set {
                ReportPropertyChanging("AuditDate");
                _AuditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuditDate");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AuditName {
            get {
                return _AuditName;
            }
            set {
                ReportPropertyChanging("AuditName");
                _AuditName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AuditName");
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsPrimaryEstimatingContact {
            get {
                return _IsPrimaryEstimatingContact;
            }
            set {
                ReportPropertyChanging("IsPrimaryEstimatingContact");
                _IsPrimaryEstimatingContact = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsPrimaryEstimatingContact");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp {
            get {
                return StructuralObject.GetValidValue(_RowUpdatedStamp);
            }
            set {
                ReportPropertyChanging("RowUpdatedStamp");
                _RowUpdatedStamp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RowUpdatedStamp");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Address", "Address")]
        public Address Address {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Person_Address", "Address").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Person_Address", "Address").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> AddressReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Person_Address", "Address");
            }
            set {
                if ((value != null)) {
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
        public Company Company {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_Person_Company", "Company").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_Person_Company", "Company").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Company> CompanyReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_Person_Company", "Company");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Company>("Model.FK_Person_Company", "Company", value);
                }
            }
        }

        /// <summary>
        ///  Default is a truncation of Name to 50 characters.
        /// </summary>
        public string DefaultSortAs {
            get {
                if (this.Name.Length > 50) {  // Sort As field in db column is 50 chars
                    return this.Name.Substring(0, 50);
                } else {
                    return this.Name;
                }
            }
        }

        /// <summary>
        ///  Business rule for the Reset button - can only be enabled if the default value is not the same as SortAs field value
        /// </summary>
        public bool SortAsCanBeReset {
            get { return this.SortAs != this.DefaultSortAs; }
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
        /// <exclude/>
        public override string ToString() {
            return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, "Name='{0}', PersonId='{1}'", this.Name, this.PersonId);
        }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Region")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    public class Region : EntityObject {
        private int _RegionId;
        private string _Name;
        private global::System.DateTime _AuditDate;
        private string _AuditName;
        private byte[] _RowUpdatedStamp;
        /// <summary>
        /// Create a new Region object.
        /// </summary>
        /// <param name="regionId">Initial value of the RegionId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Region CreateRegion(int regionId, string name, global::System.DateTime auditDate, string auditName) {
            Region region = new Region();
            region.RegionId = regionId;
            region.Name = name;
            region.AuditDate = auditDate;
            region.AuditName = auditName;
            return region;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int RegionId {
            get {
                return _RegionId;
            }
            set {
                if (_RegionId != value) {
                    ReportPropertyChanging("RegionId");
                    _RegionId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RegionId");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate {
            get {
                return _AuditDate;
            }
            set {
                ReportPropertyChanging("AuditDate");
                _AuditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuditDate");
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AuditName {
            get {
                return _AuditName;
            }
            set {
                ReportPropertyChanging("AuditName");
                _AuditName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AuditName");
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp {
            get {
                return StructuralObject.GetValidValue(_RowUpdatedStamp);
            }
            set {
                ReportPropertyChanging("RowUpdatedStamp");
                _RowUpdatedStamp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RowUpdatedStamp");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Region", "Company")]
        public EntityCollection<Company> Companies {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Region", "Company");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Region", "Company", value);
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
        /// <exclude/>
        public override string ToString() {
            return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, "Name='{0}', RegionId='{1}'", this.Name, this.RegionId);
        }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Trade")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    public class Trade : EntityObject {
        private int _TradeId;
        private string _Name;
        private global::System.DateTime _AuditDate;
        private string _AuditName;
        private byte[] _RowUpdatedStamp;
        /// <summary>
        /// Create a new Trade object.
        /// </summary>
        /// <param name="tradeId">Initial value of the TradeId property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Trade CreateTrade(int tradeId, string name, global::System.DateTime auditDate, string auditName) {
            Trade trade = new Trade();
            trade.TradeId = tradeId;
            trade.Name = name;
            trade.AuditDate = auditDate;
            trade.AuditName = auditName;
            return trade;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int TradeId {
            get {
                return _TradeId;
            }
            set {
                if (_TradeId != value) {
                    ReportPropertyChanging("TradeId");
                    _TradeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("TradeId");
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Name {
            get {
                return _Name;
            }
            set {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate {
            get {
                return _AuditDate;
            }
            set {
                ReportPropertyChanging("AuditDate");
                _AuditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuditDate");
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AuditName {
            get {
                return _AuditName;
            }
            set {
                ReportPropertyChanging("AuditName");
                _AuditName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AuditName");
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp {
            get {
                return StructuralObject.GetValidValue(_RowUpdatedStamp);
            }
            set {
                ReportPropertyChanging("RowUpdatedStamp");
                _RowUpdatedStamp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RowUpdatedStamp");
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_TradeId", "CompanyTrade")]
        public EntityCollection<CompanyTrade> CompanyTrades {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_TradeId", "CompanyTrade");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_TradeId", "CompanyTrade", value);
                }
            }
        }

        /// <summary>
        /// Returns a <see cref="string"/> that represents the current <see cref="object"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> that represents the current <see cref="object"/>.</returns>
        /// <exclude/>
        public override string ToString() {
            return System.String.Format(System.Globalization.CultureInfo.InvariantCulture, "Name='{0}', TradeId='{1}'", this.Name, this.TradeId);
        }
    }
    
    #endregion
    
}
