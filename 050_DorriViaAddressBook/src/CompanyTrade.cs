/*
 * Maps the Model's CompanyTrade entity, which links one Company to one Trade, into an Entity
 * Framework EntityObject with the same change-reporting setters as Address. The scalars CompanyId
 * and TradeId hold ids, while the Company and Trade navigation properties reach the related
 * entities through the RelationshipManager. Each relationship is exposed twice: once as the
 * related entity and once as its EntityReference.
 */
namespace DorriVia.AddressBook
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="CompanyTrade")]
    public class CompanyTrade : EntityObject
    {
        /// <summary>
        /// Sets only the non-nullable scalars, so the Company and Trade references stay empty until
        /// assigned. A null auditName throws at the AuditName setter after the other values are
        /// set.
        /// </summary>
        public static CompanyTrade CreateCompanyTrade(int companyTradeId, global::System.Guid companyId, int tradeId, global::System.DateTime auditDate, string auditName)
        {
            CompanyTrade companyTrade = new CompanyTrade();
            companyTrade.CompanyTradeId = companyTradeId;
            companyTrade.CompanyId = companyId;
            companyTrade.TradeId = tradeId;
            companyTrade.AuditDate = auditDate;
            companyTrade.AuditName = auditName;
            return companyTrade;
        }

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
		        // Same key guard as Address.AddressId: assigning an equal value is a no-op that
		        // raises no change events.
		        if (_CompanyTradeId != value)
		        {
		            ReportPropertyChanging("CompanyTradeId");
		            _CompanyTradeId = StructuralObject.SetValidValue(value, "CompanyTradeId");
		            ReportPropertyChanged("CompanyTradeId");
		        }
		    }
		}
		private int _CompanyTradeId;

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
		        // A Guid cannot be null, so this setter only does the change reporting; before
		        // CompanyId is set, an instance holds Guid.Empty.
		        _CompanyId = StructuralObject.SetValidValue(value, "CompanyId");
		        ReportPropertyChanged("CompanyId");
		    }
		}
		private global::System.Guid _CompanyId;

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
		        _TradeId = StructuralObject.SetValidValue(value, "TradeId");
		        ReportPropertyChanged("TradeId");
		    }
		}
		private int _TradeId;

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
		        _AuditDate = StructuralObject.SetValidValue(value, "AuditDate");
		        ReportPropertyChanged("AuditDate");
		    }
		}
		private global::System.DateTime _AuditDate;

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
		        _AuditName = StructuralObject.SetValidValue(value, false, "AuditName");
		        ReportPropertyChanged("AuditName");
		    }
		}
		private string _AuditName;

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
		        // Nullable as in Address, and CreateCompanyTrade leaves it unset.
		        _RowUpdatedStamp = StructuralObject.SetValidValue(value, true, "RowUpdatedStamp");
		        ReportPropertyChanged("RowUpdatedStamp");
		    }
		}
		private byte[] _RowUpdatedStamp;

        #endregion

        #region Navigation Properties
    
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_CompanyTrade_Company", "Company")]
        public Company Company
        {
            get
            {
                // Returns the Value of the FK_CompanyTrade_Company reference, which is null while
                // the reference holds no Company.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company").Value;
            }
            // Writing sets the reference's Value. The reference is single-valued, so a new Company
            // replaces any previous one and null removes the link.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company").Value = value;
            }
        }

        /// <summary>
        /// Browsable(false) hides the raw reference from property-grid designers. Callers use it to
        /// reach the EntityReference itself, such as its Load or EntityKey members, which the
        /// Company property does not expose.
        /// </summary>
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
                // As with the collections in Address, null is ignored and a non-null reference is
                // attached through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Company>("Model.FK_CompanyTrade_Company", "Company", value);
                }
            }
        }

        /// <summary>
        /// Trade and TradeReference repeat the Company pair for the relationship
        /// FK_CompanyTrade_TradeId.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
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
}
