/*
 * Maps one row of the Model's Address entity into an Entity Framework EntityObject that an object
 * context can track and that data contracts can serialize. Each scalar setter wraps its write in
 * ReportPropertyChanging and ReportPropertyChanged, so the change tracker and any listeners see
 * the change happen around the assignment. Non-nullable strings pass through
 * StructuralObject.SetValidValue, which rejects null. The navigation properties keep no state of
 * their own; they ask the entity's RelationshipManager for the related Company and Person
 * collections by relationship and role name.
 */
namespace DorriVia.AddressBook
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer write each Address once per graph and
    /// point back to it on later occurrences, instead of writing a copy each time.
    /// </summary>
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="Model", Name="Address")]
    public class Address : EntityObject
    {
        /// <summary>
        /// Fills every non-nullable property, leaving RowUpdatedStamp null and the navigation
        /// collections empty. It goes through the public setters, so a null string argument throws
        /// at that setter. For example, city = null stops at City after AddressId and Address1 are
        /// already set, and no object is returned.
        /// </summary>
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

        #region Primitive Properties
        /// <summary>
        /// EntityKeyProperty=true marks AddressId as the key the context uses to identify this
        /// object.
        /// </summary>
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
		        // Only the key setter skips the write when the value is unchanged, so assigning
		        // the same key raises no change events; the other setters report a change on every
		        // write, even of an equal value.
		        if (_AddressId != value)
		        {
		            ReportPropertyChanging("AddressId");
		            _AddressId = StructuralObject.SetValidValue(value, "AddressId");
		            ReportPropertyChanged("AddressId");
		        }
		    }
		}
		private int _AddressId;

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
		        // Changing is reported before the field is written and Changed after, so the
		        // tracker sees the change in order; dropping either call leaves the change
		        // unrecorded or unfinished.
		        ReportPropertyChanging("Address1");
		        // The false argument marks the value non-nullable, so assigning null throws and
		        // the field keeps its old value.
		        _Address1 = StructuralObject.SetValidValue(value, false, "Address1");
		        ReportPropertyChanged("Address1");
		    }
		}
		private string _Address1;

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
		        _City = StructuralObject.SetValidValue(value, false, "City");
		        ReportPropertyChanged("City");
		    }
		}
		private string _City;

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
		        _State = StructuralObject.SetValidValue(value, false, "State");
		        ReportPropertyChanged("State");
		    }
		}
		private string _State;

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
		        _PostalCode = StructuralObject.SetValidValue(value, false, "PostalCode");
		        ReportPropertyChanged("PostalCode");
		    }
		}
		private string _PostalCode;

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
		        _Country = StructuralObject.SetValidValue(value, false, "Country");
		        ReportPropertyChanged("Country");
		    }
		}
		private string _Country;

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
		        // DateTime has no null case; an instance whose AuditDate was never set holds
		        // default(DateTime).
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
		        // Unlike the other getters, this one routes the stored array through
		        // StructuralObject.GetValidValue instead of returning the field as is.
		        return StructuralObject.GetValidValue(_RowUpdatedStamp); 
		    }
		    set 
		    {
		        ReportPropertyChanging("RowUpdatedStamp");
		        // true permits null, matching IsNullable=true; CreateAddress never sets this
		        // property.
		        _RowUpdatedStamp = StructuralObject.SetValidValue(value, true, "RowUpdatedStamp");
		        ReportPropertyChanged("RowUpdatedStamp");
		    }
		}
		private byte[] _RowUpdatedStamp;

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP serialization, while
        /// DataMember still includes it in data contract serialization.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Company_Address", "Company")]
        public EntityCollection<Company> Companies
        {
            get
            {
                // Nothing is cached on the Address. Each get returns the collection the
                // RelationshipManager keeps for Model.FK_Company_Address, with the Company role at
                // the far end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Company>("Model.FK_Company_Address", "Company");
            }
            set
            {
                // A null assignment is ignored rather than clearing the relationship. A non-null
                // collection is handed to InitializeRelatedCollection to become this end's
                // collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Company>("Model.FK_Company_Address", "Company", value);
                }
            }
        }

        /// <summary>
        /// Same Company end as Companies but through the separate relationship FK_Company_Address1,
        /// so membership here is independent of the other collections. Companies2 and Companies3
        /// follow the same pattern, each naming its own relationship.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.Xml.Serialization.SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("Model", "FK_Person_Address", "Person")]
        public EntityCollection<Person> People
        {
            get
            {
                // Same pattern for the Person end of FK_Person_Address.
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
}
