/*
 * Defines the Company entity used by an Entity Framework object context. It holds scalar columns
 * whose setters report each change to the context's change tracker. Navigation properties reach
 * the related Address, Region, CompanyTrade and Person entities through the relationship manager.
 * Two computed properties build a sort key from Name and compare it with the stored SortAs, and
 * the Name and SortAs change hooks raise notifications for them so bound views refresh. Each
 * scalar setter runs the same sequence: changing hook, ReportPropertyChanging, assignment through
 * StructuralObject.SetValidValue, ReportPropertyChanged, changed hook.
 */
namespace DorriVia.AddressBook.Model {
    using System;
    using System.ComponentModel;
    using System.Data.Entity;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName = "Model", Name = "Company")]
    [Serializable()]
    [DataContract(IsReference = true)]
    public partial class Company : EntityObject {

        #region Friend Propeties
        /// Friend propety created in libraryrary because Sql does not allow case sensitive sorting on a column defined in a sql view.
        public String DefaultSortAs {
            // Computes the key SortAs would hold by default: a leading word "the" is moved to the
            // end after a comma, and the result is capped at 50 characters. Name is read on every
            // call and nothing is cached, so the value always follows the current Name.
            get {
                String defaultSortAs;
                // Only trailing spaces are trimmed, and the comparison uses the current culture
                // ignoring case. "THE Acme" and "the acme" match. " The Acme", with a leading
                // space, does not match, and neither does a bare "The", since it lacks the space
                // after the word. Name must already hold a value before this runs.
                if (this.Name.TrimEnd(' ').StartsWith("the ", StringComparison.CurrentCultureIgnoreCase))
                {
                    // The first three characters come from Name itself, so the moved word keeps
                    // the casing that was typed. For example, "THE Acme" ends as "Acme, THE".
                    var theWord = this.Name.Substring(0, 3);
                    // Skips the four characters of "the " and appends the word after a comma and a
                    // space, so "The Acme Supply" becomes "Acme Supply, The".
                    defaultSortAs = this.Name.Substring(4) + ", " + theWord;
                }
                else
                {
                    // A name without the leading word is its own sort key, unchanged.
                    defaultSortAs = this.Name;
                }

                // Caps the key at 50 characters. For a 60-character name, only the first 50 are
                // kept. If the name began with "the", the ", The" moved to its end is among the
                // characters dropped.
                if (defaultSortAs.Length > 50)
                    return defaultSortAs.Substring(0, 50);

                // Keys of 50 characters or fewer are returned whole.
                return defaultSortAs;
            }
        }
        #endregion

        #region Friend Propeties
        /// Friend propety created in libraryrary because Sql does not allow case sensitive sorting on a column defined in a sql view.
        public Boolean SortAsCanBeReset {
            // True when the stored SortAs differs from the computed default, which means a custom
            // sort key is in place and could be replaced with DefaultSortAs.
            get {
                // The string != operator compares ordinally and is case-sensitive. A SortAs of
                // "acme, the" against a default of "Acme, The" therefore counts as different and
                // yields true. Both sides are read fresh on each call.
                return this.SortAs != this.DefaultSortAs;
            }
        }
        #endregion

        /// <summary>
        /// Returns the company name and identifier.
        /// </summary>
        public override String ToString()
        {
            // Uses the invariant culture so the text does not depend on the machine's locale. A
            // company named Acme yields "Name='Acme', CompanyId='…'", with the Guid in its default
            // hyphenated form.
            return String.Format(CultureInfo.InvariantCulture, "Name='{0}', CompanyId='{1}'", this.Name, this.CompanyId);
        }

        #region Factory Method

        /// <summary>
        /// Create a new Company object.
        /// </summary>
        public static Company CreateCompany(global::System.Guid companyId, global::System.String name, global::System.String sortAs, global::System.String location, global::System.String primaryPhone, global::System.String otherPhone, global::System.String primaryFax, global::System.String emailAddress, global::System.String webAddress, global::System.Boolean isMinorityBusinessEnterprise, global::System.Boolean isWomenBusinessEnterprise, global::System.Boolean isSmallBusinessEnterprise, global::System.Boolean isDisadvantagedBusinessEnterprise, global::System.Boolean isVeteranBusinessEnterprise, global::System.Boolean isInactive, global::System.String note, global::System.DateTime auditDate, global::System.String auditName)
        {
            // Builds a detached entity and assigns through the public setters, so each value gets
            // the same null checks and change hooks as an ordinary edit. The nullable id columns,
            // RowUpdatedStamp and all navigation properties stay unset.
            Company company = new Company();
            company.CompanyId = companyId;
            // Assigning Name runs OnNameChanged, which raises PropertyChanged for DefaultSortAs
            // and SortAsCanBeReset even though SortAs is only assigned on the next line.
            company.Name = name;
            // SortAs is stored exactly as passed and is not derived from name here.
            // SortAsCanBeReset is false only when it equals DefaultSortAs.
            company.SortAs = sortAs;
            company.Location = location;
            // The phone, fax, email and web strings are not format-checked. They are only required
            // to be non-null by their setters.
            company.PrimaryPhone = primaryPhone;
            company.OtherPhone = otherPhone;
            company.PrimaryFax = primaryFax;
            company.EmailAddress = emailAddress;
            company.WebAddress = webAddress;
            // The five enterprise flags and IsInactive are plain booleans stored as given.
            company.IsMinorityBusinessEnterprise = isMinorityBusinessEnterprise;
            company.IsWomenBusinessEnterprise = isWomenBusinessEnterprise;
            company.IsSmallBusinessEnterprise = isSmallBusinessEnterprise;
            company.IsDisadvantagedBusinessEnterprise = isDisadvantagedBusinessEnterprise;
            company.IsVeteranBusinessEnterprise = isVeteranBusinessEnterprise;
            company.IsInactive = isInactive;
            // Note is non-nullable, so a company without a note needs an empty string here rather
            // than null.
            company.Note = note;
            // The audit date and name are stored as supplied. Nothing in this class stamps them
            // automatically.
            company.AuditDate = auditDate;
            company.AuditName = auditName;
            // The object is not attached to any context. A caller must add it to one before it is
            // saved.
            return company;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Guid CompanyId
        {
            get
            {
                return _CompanyId;
            }
            set
            {
                // Unlike the other setters, the key setter reports only when the value actually
                // differs. Assigning the same Guid again raises no events. Entity Framework
                // refuses a key change on an entity it already tracks, so the skip keeps a
                // same-value assignment from triggering that refusal.
                if (_CompanyId != value)
                {
                    OnCompanyIdChanging(value);
                    // ReportPropertyChanging must come before the assignment so the tracker can
                    // capture the original value. ReportPropertyChanged after it marks the
                    // property modified and raises PropertyChanged. Both calls must use the same
                    // property name.
                    ReportPropertyChanging("CompanyId");
                    _CompanyId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CompanyId");
                    OnCompanyIdChanged();
                }
            }
        }
        /// <summary>
        /// Holds Guid.Empty until a key is assigned.
        /// </summary>
        private global::System.Guid _CompanyId;
        /// <summary>
        /// Partial hooks cost nothing unless another part of the class gives them a body. In that
        /// case, both the declaration and every call to it are removed.
        /// </summary>
        partial void OnCompanyIdChanging(global::System.Guid value);
        partial void OnCompanyIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // This setter has no equality check. Every assignment, even of identical text,
                // reports a change and raises the dependent notifications.
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // Passing false marks the column as non-nullable, so SetValidValue rejects null
                // instead of storing it. DefaultSortAs depends on Name being non-null.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;

        /// <summary>
        /// The changed hook is declared here and given a body just below, so the call in the setter
        /// is kept.
        /// </summary>
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();

        /// <summary>
        /// DefaultSortAs and SortAsCanBeReset have no fields of their own, so nothing else would
        /// tell listeners they changed when Name changes. OnPropertyChanged only raises
        /// PropertyChanged. Unlike ReportPropertyChanged, it does not mark these names as modified
        /// columns in the tracker.
        /// </summary>
        partial void OnNameChanged()
        {
            this.OnPropertyChanged("DefaultSortAs");
            // SortAsCanBeReset is announced as well, because it compares SortAs against the
            // just-changed default.
            this.OnPropertyChanged("SortAsCanBeReset");
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String SortAs
        {
            get
            {
                return _SortAs;
            }
            set
            {
                // Same sequence as Name. Assigning the same text still reports a change.
                OnSortAsChanging(value);
                ReportPropertyChanging("SortAs");
                // SortAs cannot be null. A company with no custom key is expected to hold its
                // default key here.
                _SortAs = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("SortAs");
                OnSortAsChanged();
            }
        }
        private global::System.String _SortAs;

        partial void OnSortAsChanging(global::System.String value);
        partial void OnSortAsChanged();

        /// <summary>
        /// A change to SortAs leaves DefaultSortAs untouched, because the default depends only on
        /// Name. Only SortAsCanBeReset is re-announced.
        /// </summary>
        partial void OnSortAsChanged()
        {
            // Uses OnPropertyChanged rather than ReportPropertyChanged so the computed name never
            // enters change tracking.
            this.OnPropertyChanged("SortAsCanBeReset");
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> RegionId
        {
            get
            {
                return _RegionId;
            }
            set
            {
                // Nullable id columns use the same setter sequence but accept null.
                OnRegionIdChanging(value);
                ReportPropertyChanging("RegionId");
                // The nullable overload lets null through, which is stored as a database NULL.
                _RegionId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RegionId");
                OnRegionIdChanged();
            }
        }
        /// <summary>
        /// Null until assigned, and CreateCompany leaves it that way.
        /// </summary>
        private Nullable<global::System.Int32> _RegionId;
        partial void OnRegionIdChanging(Nullable<global::System.Int32> value);
        partial void OnRegionIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String Location
        {
            get
            {
                return _Location;
            }
            set
            {
                // Location is required. An empty string is allowed, but null is not.
                OnLocationChanging(value);
                ReportPropertyChanging("Location");
                _Location = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Location");
                OnLocationChanged();
            }
        }
        private global::System.String _Location;
        partial void OnLocationChanging(global::System.String value);
        partial void OnLocationChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String PrimaryPhone
        {
            get
            {
                return _PrimaryPhone;
            }
            set
            {
                OnPrimaryPhoneChanging(value);
                ReportPropertyChanging("PrimaryPhone");
                // Like every string column here except RowUpdatedStamp, null is refused by the
                // false argument.
                _PrimaryPhone = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PrimaryPhone");
                OnPrimaryPhoneChanged();
            }
        }
        private global::System.String _PrimaryPhone;

        partial void OnPrimaryPhoneChanging(global::System.String value);

        partial void OnPrimaryPhoneChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String OtherPhone
        {
            get
            {
                return _OtherPhone;
            }
            set
            {
                OnOtherPhoneChanging(value);
                ReportPropertyChanging("OtherPhone");
                // A second phone number with the same non-null rule as PrimaryPhone.
                _OtherPhone = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("OtherPhone");
                OnOtherPhoneChanged();
            }
        }
        private global::System.String _OtherPhone;
        partial void OnOtherPhoneChanging(global::System.String value);
        partial void OnOtherPhoneChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String PrimaryFax
        {
            get
            {
                return _PrimaryFax;
            }
            set
            {
                OnPrimaryFaxChanging(value);
                ReportPropertyChanging("PrimaryFax");
                // The fax number is stored as text with no format check.
                _PrimaryFax = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PrimaryFax");
                OnPrimaryFaxChanged();
            }
        }
        private global::System.String _PrimaryFax;

        partial void OnPrimaryFaxChanging(global::System.String value);

        partial void OnPrimaryFaxChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String EmailAddress
        {
            get
            {
                return _EmailAddress;
            }
            set
            {
                OnEmailAddressChanging(value);
                ReportPropertyChanging("EmailAddress");
                // Email text is not validated here, only required to be non-null.
                _EmailAddress = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EmailAddress");
                OnEmailAddressChanged();
            }
        }
        private global::System.String _EmailAddress;
        partial void OnEmailAddressChanging(global::System.String value);
        partial void OnEmailAddressChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String WebAddress
        {
            get
            {
                return _WebAddress;
            }
            set
            {
                OnWebAddressChanging(value);
                ReportPropertyChanging("WebAddress");
                // Web address text, likewise unchecked apart from the null rule.
                _WebAddress = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("WebAddress");
                OnWebAddressChanged();
            }
        }
        private global::System.String _WebAddress;
        partial void OnWebAddressChanging(global::System.String value);
        partial void OnWebAddressChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ShippingAddressId
        {
            get
            {
                return _ShippingAddressId;
            }
            set
            {
                // One of four nullable address ids. Each one pairs with one of the four Address
                // navigation properties further down.
                OnShippingAddressIdChanging(value);
                ReportPropertyChanging("ShippingAddressId");
                // Null is accepted and means no shipping address id is stored.
                _ShippingAddressId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ShippingAddressId");
                OnShippingAddressIdChanged();
            }
        }
        private Nullable<global::System.Int32> _ShippingAddressId;
        partial void OnShippingAddressIdChanging(Nullable<global::System.Int32> value);
        partial void OnShippingAddressIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> RemittanceAddressId
        {
            get
            {
                return _RemittanceAddressId;
            }
            set
            {
                OnRemittanceAddressIdChanging(value);
                ReportPropertyChanging("RemittanceAddressId");
                // Same pattern for the remittance address id.
                _RemittanceAddressId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("RemittanceAddressId");
                OnRemittanceAddressIdChanged();
            }
        }
        private Nullable<global::System.Int32> _RemittanceAddressId;
        partial void OnRemittanceAddressIdChanging(Nullable<global::System.Int32> value);
        partial void OnRemittanceAddressIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> StreetAddressId
        {
            get
            {
                return _StreetAddressId;
            }
            set
            {
                OnStreetAddressIdChanging(value);
                ReportPropertyChanging("StreetAddressId");
                // Same pattern for the street address id.
                _StreetAddressId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StreetAddressId");
                OnStreetAddressIdChanged();
            }
        }
        private Nullable<global::System.Int32> _StreetAddressId;
        partial void OnStreetAddressIdChanging(Nullable<global::System.Int32> value);
        partial void OnStreetAddressIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> OtherAddressId
        {
            get
            {
                return _OtherAddressId;
            }
            set
            {
                OnOtherAddressIdChanging(value);
                ReportPropertyChanging("OtherAddressId");
                // Same pattern for the other address id.
                _OtherAddressId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OtherAddressId");
                OnOtherAddressIdChanged();
            }
        }
        private Nullable<global::System.Int32> _OtherAddressId;
        partial void OnOtherAddressIdChanging(Nullable<global::System.Int32> value);
        partial void OnOtherAddressIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsMinorityBusinessEnterprise
        {
            get
            {
                return _IsMinorityBusinessEnterprise;
            }
            set
            {
                // Boolean flags follow the same sequence. A repeated assignment of the same value
                // still marks the column modified.
                OnIsMinorityBusinessEnterpriseChanging(value);
                ReportPropertyChanging("IsMinorityBusinessEnterprise");
                // A Boolean cannot be null, so this simply stores the value.
                _IsMinorityBusinessEnterprise = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsMinorityBusinessEnterprise");
                OnIsMinorityBusinessEnterpriseChanged();
            }
        }
        private global::System.Boolean _IsMinorityBusinessEnterprise;
        partial void OnIsMinorityBusinessEnterpriseChanging(global::System.Boolean value);
        partial void OnIsMinorityBusinessEnterpriseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsWomenBusinessEnterprise
        {
            get
            {
                return _IsWomenBusinessEnterprise;
            }
            set
            {
                OnIsWomenBusinessEnterpriseChanging(value);
                ReportPropertyChanging("IsWomenBusinessEnterprise");
                // Stored flag with no link to the other enterprise flags. Any combination of them
                // can be true.
                _IsWomenBusinessEnterprise = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsWomenBusinessEnterprise");
                OnIsWomenBusinessEnterpriseChanged();
            }
        }
        private global::System.Boolean _IsWomenBusinessEnterprise;
        partial void OnIsWomenBusinessEnterpriseChanging(global::System.Boolean value);
        partial void OnIsWomenBusinessEnterpriseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsSmallBusinessEnterprise
        {
            get
            {
                return _IsSmallBusinessEnterprise;
            }
            set
            {
                OnIsSmallBusinessEnterpriseChanging(value);
                ReportPropertyChanging("IsSmallBusinessEnterprise");
                // Independent flag with the same setter sequence.
                _IsSmallBusinessEnterprise = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsSmallBusinessEnterprise");
                OnIsSmallBusinessEnterpriseChanged();
            }
        }
        private global::System.Boolean _IsSmallBusinessEnterprise;
        partial void OnIsSmallBusinessEnterpriseChanging(global::System.Boolean value);
        partial void OnIsSmallBusinessEnterpriseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsDisadvantagedBusinessEnterprise
        {
            get
            {
                return _IsDisadvantagedBusinessEnterprise;
            }
            set
            {
                OnIsDisadvantagedBusinessEnterpriseChanging(value);
                ReportPropertyChanging("IsDisadvantagedBusinessEnterprise");
                // Independent flag with the same setter sequence.
                _IsDisadvantagedBusinessEnterprise = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsDisadvantagedBusinessEnterprise");
                OnIsDisadvantagedBusinessEnterpriseChanged();
            }
        }
        private global::System.Boolean _IsDisadvantagedBusinessEnterprise;
        partial void OnIsDisadvantagedBusinessEnterpriseChanging(global::System.Boolean value);
        partial void OnIsDisadvantagedBusinessEnterpriseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsVeteranBusinessEnterprise
        {
            get
            {
                return _IsVeteranBusinessEnterprise;
            }
            set
            {
                OnIsVeteranBusinessEnterpriseChanging(value);
                ReportPropertyChanging("IsVeteranBusinessEnterprise");
                // Independent flag with the same setter sequence.
                _IsVeteranBusinessEnterprise = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsVeteranBusinessEnterprise");
                OnIsVeteranBusinessEnterpriseChanged();
            }
        }
        private global::System.Boolean _IsVeteranBusinessEnterprise;
        partial void OnIsVeteranBusinessEnterpriseChanging(global::System.Boolean value);
        partial void OnIsVeteranBusinessEnterpriseChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsInactive
        {
            get
            {
                return _IsInactive;
            }
            set
            {
                OnIsInactiveChanging(value);
                ReportPropertyChanging("IsInactive");
                // Marks the company inactive. This class does not use the flag to filter or block
                // anything itself.
                _IsInactive = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsInactive");
                OnIsInactiveChanged();
            }
        }
        private global::System.Boolean _IsInactive;
        partial void OnIsInactiveChanging(global::System.Boolean value);
        partial void OnIsInactiveChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String Note
        {
            get
            {
                return _Note;
            }
            set
            {
                OnNoteChanging(value);
                ReportPropertyChanging("Note");
                // Note must be non-null, as described for CreateCompany.
                _Note = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Note");
                OnNoteChanged();
            }
        }
        private global::System.String _Note;
        partial void OnNoteChanging(global::System.String value);
        partial void OnNoteChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate
        {
            get
            {
                return _AuditDate;
            }
            set
            {
                OnAuditDateChanging(value);
                ReportPropertyChanging("AuditDate");
                // The audit date is whatever the caller assigns. Nothing here sets it to the
                // current time.
                _AuditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuditDate");
                OnAuditDateChanged();
            }
        }
        private global::System.DateTime _AuditDate;
        partial void OnAuditDateChanging(global::System.DateTime value);
        partial void OnAuditDateChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String AuditName
        {
            get
            {
                return _AuditName;
            }
            set
            {
                OnAuditNameChanging(value);
                ReportPropertyChanging("AuditName");
                // The audit name follows the same non-null rule as the other required strings.
                _AuditName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AuditName");
                OnAuditNameChanged();
            }
        }
        private global::System.String _AuditName;
        partial void OnAuditNameChanging(global::System.String value);
        partial void OnAuditNameChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp {
            // Unlike the other getters, this one reads the field through
            // StructuralObject.GetValidValue rather than returning it directly.
            get { return StructuralObject.GetValidValue(_RowUpdatedStamp); }
            set {
                this.OnRowUpdatedStampChanging(value);
                this.ReportPropertyChanging("RowUpdatedStamp");
                // Passing true marks the column as nullable, so a null stamp is accepted.
                // CreateCompany never sets this property.
                _RowUpdatedStamp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RowUpdatedStamp");
                this.OnRowUpdatedStampChanged();
            }
        }
        /// <summary>
        /// Null until assigned or loaded from the database.
        /// </summary>
        private byte[] _RowUpdatedStamp;
        partial void OnRowUpdatedStampChanging(byte[] value);
        partial void OnRowUpdatedStampChanged();

        #endregion

        #region Navigation Properties


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address", "Address")]
        public Address ShippingAddress
        {
            get
            {
                // The four Address properties share the end name "Address" but use distinct
                // relationships, FK_Company_Address through FK_Company_Address3. That difference
                // alone separates the shipping, remittance, street and other addresses, so a
                // mismatched relationship string would read or link the wrong address. Value is
                // null when no related Address is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address", "Address").Value;
            }
            // Assigning an Address links it through the relationship manager, and assigning null
            // clears the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address", "Address").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> ShippingAddressReference
        {
            get
            {
                // Returns the EntityReference itself, so callers can use Load or IsLoaded without
                // reading Value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address", "Address");
            }
            set
            {
                // A null assignment is ignored and leaves the existing reference in place, so this
                // setter cannot clear the address. Setting ShippingAddress to null does that. A
                // non-null reference, such as one read back through the DataMember serialization,
                // is attached with InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address", "Address", value);
                }
            }
        }


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address1", "Address")]
        public Address RemittanceAddress
        {
            get
            {
                // The remittance address goes through FK_Company_Address1, kept distinct from the
                // shipping relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address1", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address1", "Address").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> RemittanceAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address1", "Address");
            }
            set
            {
                // Null is ignored here as well. Clearing goes through RemittanceAddress.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address1", "Address", value);
                }
            }
        }


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address2", "Address")]
        public Address StreetAddress
        {
            get
            {
                // The street address goes through FK_Company_Address2.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address2", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address2", "Address").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> StreetAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address2", "Address");
            }
            set
            {
                // Same null guard before attaching a reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address2", "Address", value);
                }
            }
        }


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address3", "Address")]
        public Address OtherAddress
        {
            get
            {
                // The other address goes through FK_Company_Address3.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address3", "Address").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address3", "Address").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Address> OtherAddressReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Address>("Model.FK_Company_Address3", "Address");
            }
            set
            {
                // Same null guard before attaching a reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Address>("Model.FK_Company_Address3", "Address", value);
                }
            }
        }


        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Region", "Region")]
        public Region Region
        {
            get
            {
                // Reads the related Region through FK_Company_Region. The result is null when none
                // is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("Model.FK_Company_Region", "Region").Value;
            }
            // Assigning null removes the region link, and assigning a Region sets it.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("Model.FK_Company_Region", "Region").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Region> RegionReference
        {
            get
            {
                // Gives access to the reference object for explicit loading of the region.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Region>("Model.FK_Company_Region", "Region");
            }
            set
            {
                // A null reference is ignored rather than clearing the region.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Region>("Model.FK_Company_Region", "Region", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_Company", "CompanyTrade")]
        public EntityCollection<CompanyTrade> CompanyTrades
        {
            get
            {
                // Returns the live collection for FK_CompanyTrade_Company. Adding or removing
                // items changes relationships that the context tracks.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_Company", "CompanyTrade");
            }
            set
            {
                // Only a non-null collection is attached. Null leaves the current collection as it
                // is.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CompanyTrade>("Model.FK_CompanyTrade_Company", "CompanyTrade", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Company", "Person")]
        public EntityCollection<Person> People
        {
            get
            {
                // Returns the live collection of Person entities linked through FK_Person_Company.
                // Changes to it are tracked like CompanyTrades.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Person>("Model.FK_Person_Company", "Person");
            }
            set
            {
                // Null is ignored here too, so this setter cannot detach the people collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Person>("Model.FK_Person_Company", "Person", value);
                }
            }
        }

        #endregion
    }
}
