namespace DorriVia.AddressBook.Model
{
    using System.ComponentModel;
    using System.Data.Entity.Core.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    #region Entities
    
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Address")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    public class Address : EntityObject
    {
        private int _AddressId;
		private string _Address1;
		private string _City;
		private string _State;
		private string _PostalCode;
		private string _Country;
		private System.DateTime _AuditDate;
		private string _AuditName;
		private byte[] _RowUpdatedStamp;

        #region Factory Method
        /// <summary>
        /// Create a new Address object.
        /// </summary>
        /// <param name="addressId">Initial value of the AddressId property.</param>
        /// <param name="address1">Initial value of the Address1 property.</param>
        /// <param name="city">Initial value of the City property.</param>
        /// <param name="state">Initial value of the State property.</param>
        /// <param name="postalCode">Initial value of the PostalCode property.</param>
        /// <param name="country">Initial value of the Country property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static Address CreateAddress(int addressId, string address1, string city, string state, string postalCode, string country, global::System.DateTime auditDate, string auditName)
        {
            Address address = new Address();
            address.AddressId = addressId;
            address.Address1 = address1;
            address.City = city;
            address.State = state;
            address.PostalCode = postalCode;
            address.Country = country;
            address.AuditDate = auditDate;
            address.AuditName = auditName;
            return address;
        }
        #endregion
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int AddressId
        {
            get
            {
                return _AddressId;
            }
            set
            {
                if (_AddressId != value)
                {
                    ReportPropertyChanging("AddressId");
                    _AddressId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("AddressId");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Address1
        {
            get
            {
                return _Address1;
            }
            set
            {
                ReportPropertyChanging("Address1");
                _Address1 = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Address1");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string City
        {
            get
            {
                return _City;
            }
            set
            {
                ReportPropertyChanging("City");
                _City = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("City");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string State
        {
            get
            {
                return _State;
            }
            set
            {
                ReportPropertyChanging("State");
                _State = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("State");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string PostalCode
        {
            get
            {
                return _PostalCode;
            }
            set
            {
                ReportPropertyChanging("PostalCode");
                _PostalCode = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("PostalCode");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Country
        {
            get
            {
                return _Country;
            }
            set
            {
                ReportPropertyChanging("Country");
                _Country = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Country");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate
        {
            get
            {
                return _AuditDate;
            }
            set
            {
                ReportPropertyChanging("AuditDate");
                _AuditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuditDate");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AuditName
        {
            get
            {
                return _AuditName;
            }
            set
            {
                ReportPropertyChanging("AuditName");
                _AuditName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AuditName");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp
        {
            get
            {
                return StructuralObject.GetValidValue(_RowUpdatedStamp);
            }
            set
            {
                ReportPropertyChanging("RowUpdatedStamp");
                _RowUpdatedStamp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RowUpdatedStamp");
            }
        }
        #endregion
    
        #region Navigation Properties
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address", "Company")]
        public EntityCollection<Company> Companies
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Address", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Address", "Company", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address1", "Company")]
        public EntityCollection<Company> Companies1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Address1", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Address1", "Company", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address2", "Company")]
        public EntityCollection<Company> Companies2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Address2", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Address2", "Company", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address3", "Company")]
        public EntityCollection<Company> Companies3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Address3", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Address3", "Company", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Address", "Person")]
        public EntityCollection<Person> People
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Person>("Model.FK_Person_Address", "Person");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Person>("Model.FK_Person_Address", "Person", value);
                }
            }
        }
        #endregion
    }
    
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="CompanyTrade")]
    [System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EFCodeGenerator", "6.0.0.0")]
    public class CompanyTrade : EntityObject
    {
        private int _CompanyTradeId;
		private global::System.Guid _CompanyId;
		private int _TradeId;
		private System.DateTime _AuditDate;
		private string _AuditName;
		private byte[] _RowUpdatedStamp;

        #region Factory Method
        /// <summary>
        /// Create a new CompanyTrade object.
        /// </summary>
        /// <param name="companyTradeId">Initial value of the CompanyTradeId property.</param>
        /// <param name="companyId">Initial value of the CompanyId property.</param>
        /// <param name="tradeId">Initial value of the TradeId property.</param>
        /// <param name="auditDate">Initial value of the AuditDate property.</param>
        /// <param name="auditName">Initial value of the AuditName property.</param>
        public static CompanyTrade CreateCompanyTrade(int companyTradeId, System.Guid companyId, int tradeId, global::System.DateTime auditDate, string auditName)
        {
            CompanyTrade companyTrade = new CompanyTrade();
            companyTrade.CompanyTradeId = companyTradeId;
            companyTrade.CompanyId = companyId;
            companyTrade.TradeId = tradeId;
            companyTrade.AuditDate = auditDate;
            companyTrade.AuditName = auditName;
            return companyTrade;
        }
        #endregion
        #region Primitive Properties
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int CompanyTradeId
        {
            get
            {
                return _CompanyTradeId;
            }
            set
            {
                if (_CompanyTradeId != value)
                {
                    ReportPropertyChanging("CompanyTradeId");
                    _CompanyTradeId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("CompanyTradeId");
                }
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Guid CompanyId
        {
            get
            {
                return _CompanyId;
            }
            set
            {
                ReportPropertyChanging("CompanyId");
                _CompanyId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CompanyId");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int TradeId
        {
            get
            {
                return _TradeId;
            }
            set
            {
                ReportPropertyChanging("TradeId");
                _TradeId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TradeId");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime AuditDate
        {
            get
            {
                return _AuditDate;
            }
            set
            {
                ReportPropertyChanging("AuditDate");
                _AuditDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuditDate");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string AuditName
        {
            get
            {
                return _AuditName;
            }
            set
            {
                ReportPropertyChanging("AuditName");
                _AuditName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("AuditName");
            }
        }
        
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public byte[] RowUpdatedStamp
        {
            get
            {
                return StructuralObject.GetValidValue(_RowUpdatedStamp);
            }
            set
            {
                ReportPropertyChanging("RowUpdatedStamp");
                _RowUpdatedStamp = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("RowUpdatedStamp");
            }
        }
        #endregion
    
        #region Navigation Properties
        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_Company", "Company")]
        public Company Company
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Company> CompanyReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_TradeId", "Trade")]
        public Trade Trade
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Trade>("Model.FK_CompanyTrade_TradeId", "Trade").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Trade>("Model.FK_CompanyTrade_TradeId", "Trade").Value = value;
            }
        }
        
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Trade> TradeReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Trade>("Model.FK_CompanyTrade_TradeId", "Trade");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Trade>("Model.FK_CompanyTrade_TradeId", "Trade", value);
                }
            }
        }
        #endregion
    }

    #endregion

    
}
