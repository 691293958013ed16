using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Represents an immutable address book person.
	/// </summary>
	[EntityCollectionType(typeof(PersonEntityCollection))]
	public sealed partial class PersonEntity : Entity, IEquatable<PersonEntity>
	{
		#region Declarations

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.BusinessPhoneNumber"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumPhoneNumberLength = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.BusinessFaxNumber"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumBusinessFaxNumberLength = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.BusinessPhoneExtension"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumBusinessPhoneExtensionLength = 5;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.BusinessPhoneNumber"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumBusinessPhoneNumberLength = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.Department"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumDepartmentLength = 30;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.EmailAddress"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumEmailAddressLength = 254;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.JobTitle"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumJobTitleLength = 20;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.MobilePhoneNumber"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumMobilePhoneNumberLength = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.Name"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 100;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.OtherPhoneNumber1"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumOtherPhoneNumber1Length = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.OtherPhoneNumber2"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumOtherPhoneNumber2Length = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.OtherPhoneNumber3"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumOtherPhoneNumber3Length = 15;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.SortAsName"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumSortAsNameLength = 50;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.WebAddress"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumWebAddressLength = 255;

		/// <summary>
		/// The maximum length for the <see cref="PersonEntity.LastModifiedBy"/> property value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal const int MaximumLastModifiedByLength = 128;

		private CompanyEntity company;
		private AddressEntity address;
		private EntityValues.PersonValues originalValues;

		#endregion Declarations

		#region Methods

		internal static bool ShouldReadWithAddress(EntityReadOptions readOptions)
		{
			// Null options mean no eager read; the lazy getter can still read the address.
			return readOptions != null && readOptions.ShouldReadWith(typeof(PersonEntity), typeof(AddressEntity), "Address");
		}

		internal static bool ShouldReadWithCompany(EntityReadOptions readOptions)
		{
			// Null options mean no eager read; the lazy getter can still read the company.
			return readOptions != null && readOptions.ShouldReadWith(typeof(PersonEntity), typeof(CompanyEntity), "Company");
		}

		#endregion Methods

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="PersonEntity"/> class.
		/// </summary>
		public PersonEntity()
			: this(new EntityValues.PersonValues(), EntityState.AddPending)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PersonEntity"/> class.
		/// </summary>
		/// <param name="nameAndSortAsName">The values for the <see cref="PersonEntity.Name"/> and <see cref="PersonEntity.SortAsName"/> properties.</param>
		public PersonEntity(String nameAndSortAsName)
			: this()
		{
			// Both properties start with the same value and are tracked separately afterwards.
			Name = nameAndSortAsName;
			SortAsName = nameAndSortAsName;
		}

		internal PersonEntity(Guid personId)
			: this()
		{
			// this() has already assigned a new Guid; it is replaced by the given one.
			Id = personId;
		}

		internal PersonEntity(Guid id, String nameAndSortAsName)
			: this(nameAndSortAsName)
		{
			Id = id;
		}

		internal PersonEntity(EntityValues.PersonValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;

			// Values read with a stored Id keep it. Only an empty Id gets a new Guid, so every
			// person has an identity before it is written. The Id setter reads OriginalValues
			// first, so the snapshot taken here still holds Guid.Empty.
			if (Id == Guid.Empty)
			{
				Id = Guid.NewGuid();
			}
		}

		#endregion Constructor

		#region Instance properties
		/// <summary>
		/// Gets the value for the <see cref="AddressBookDBConnectionInfo"/> associated with
		/// the entity. If the entity was constructed using the default constructor, the value
		/// is always null.
		/// </summary>
		/// <value>
		/// The <see cref="AddressBookDBConnectionInfo"/> instance for the entity.
		/// </value>
		public new AddressBookDBConnectionInfo ConnectionInfo
		{
			// The cast throws InvalidCastException if the base holds a different connection type;
			// null passes through.
			get
			{
				return (AddressBookDBConnectionInfo)base.ConnectionInfo;
			}
			internal set
			{
				base.ConnectionInfo = value;
			}
		}

		/// <summary>
		/// Gets or sets a unique identifier for the person.
		/// </summary>
		/// <value>
		/// <para>The ID is unique GUID used to identify the person record. It is used to relate an address
		/// book person to one or more line items, job base costs, jobs, company and vendor. For new
		/// person entities, this value will be unique to every instance, regardless if the entity is
		/// persisted or not.</para>
		/// <para>A new ID is generated when the entity is constructed without one. No validation is done to verify that this value
		/// is unique. This can be changed at any time before the entity is persisted.</para>
		/// </value>
		[Key]
		public Guid Id
		{
			get
			{
				return CurrentValues.Id;
			}
			internal set
			{
				SetPropertyValue("Id", ref CurrentValues.Id, value, OriginalValues.Id);
			}
		}

		/// <summary>
		/// Gets or sets the associated company where this person is a contact.
		/// </summary>
		/// <value>
		/// <para>The company entity.</para>
		/// <para>When setting the company, the value was validated. Any value can be assigned when this is a new entity that
		/// has not been persisted, but when the value is set after an entity has been persisted, the value must already
		/// be persisted in the database.</para>
		/// </value>
		/// <exception cref="ArgumentException">The company value is invalid (null or the company with the <see cref="CompanyEntity.Id"/> doesn't exist) and the entity has been persisted.</exception>
		public CompanyEntity Company
		{
			get
			{
				company = CheckEntityDeleted(company);

				if (this.IsCompanyReadPending)
				{
					// The service gets this entity's ReadOptions. The result is assigned through
					// the setter, so the key and change tracking follow the same path as a
					// caller's assignment.
					AddressBookDBService service = new AddressBookDBService(ConnectionInfo) { ReadOptions = ReadOptions };
					Company = service.ReadCompany(CurrentValues.CompanyId); // set resolves local reference to null if not found
				}

				return company;
			}

			set
			{
				SetPropertyValue("Company", ref company, value,
					ref CurrentValues.CompanyId, () => OriginalValues.CompanyId, CompanyEntity.GetKey(value));
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Company lazy read is pending.
		/// </summary>
		/// <value>
		/// <c>true</c> if the Company lazy read is pending; otherwise, <c>false</c>.
		/// </value>
		public bool IsCompanyReadPending
		{
			get
			{
				// A read is pending only when a key is stored, no company is loaded and lazy
				// reading is enabled. Guid.Empty means no company.
				return CompanyId != Guid.Empty && company == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets or sets this person's billing address.
		/// </summary>
		/// <value>
		/// <para>The address entity.</para>
		/// <para>When setting the address, the value was validated. Any value can be assigned when this is a new entity that
		/// has not been persisted, but when the value is set after an entity has been persisted, the value must already
		/// be persisted in the database.</para>
		/// </value>
		/// <exception cref="ArgumentException">The address value is invalid (null or the address with the <see cref="AddressEntity.Id"/> doesn't exist) and the entity has been persisted.</exception>
		public AddressEntity Address
		{
			get
			{
				address = CheckEntityDeleted(address);

				if (this.IsAddressReadPending)
				{
					// Same pattern as Company: this entity's read options, result stored through
					// the setter.
					AddressBookDBService service = new AddressBookDBService(ConnectionInfo) { ReadOptions = ReadOptions };
					Address = service.ReadAddress(CurrentValues.PersonAddressId); // set resolves local reference to null if not found
				}

				return address;
			}

			set
			{
				SetPropertyValue("Address", ref address, value,
					ref CurrentValues.PersonAddressId, () => OriginalValues.PersonAddressId, AddressEntity.GetKey(value));
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Address lazy read is pending.
		/// </summary>
		/// <value>
		/// <c>true</c> if the Address lazy read is pending; otherwise, <c>false</c>.
		/// </value>
		public bool IsAddressReadPending
		{
			get
			{
				// An AddressId of 0 means no address, so no read is attempted.
				return AddressId != 0 && address == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets or sets the name of the person.
		/// </summary>
		/// <value>
		/// A not null nor empty name no longer than 100 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set.
		/// </value>
		/// <exception cref="ArgumentNullException">The value is null.</exception>
		/// <exception cref="ArgumentException">The value is empty or too long.</exception>
		public String Name
		{
			get
			{
				return CurrentValues.Name;
			}

			set
			{
				SetPropertyValue("Name", ref CurrentValues.Name, value, OriginalValues.Name);
			}
		}

		/// <summary>
		/// Gets or sets the representation of the name used when sorting.
		/// </summary>
		/// <value>
		/// The sort as name no longer than 50 characters. The string is not altered in any way.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String SortAsName
		{
			get
			{
				return CurrentValues.SortAs;
			}

			set
			{
				SetPropertyValue("SortAsName", ref CurrentValues.SortAs, value, OriginalValues.SortAs);
			}
		}

		/// <summary>
		/// Gets or sets the business position this person occupies in the company.
		/// </summary>
		/// <value>
		/// The title no longer than 20 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String JobTitle
		{
			get
			{
				return CurrentValues.JobTitle;
			}
			set
			{
				SetPropertyValue("JobTitle", ref CurrentValues.JobTitle, value, OriginalValues.JobTitle);
			}
		}

		/// <summary>
		/// Gets or sets the company department where this person is employed.
		/// </summary>
		/// <value>
		/// The value no longer than 30 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String Department
		{
			get
			{
				return CurrentValues.Department;
			}
			set
			{
				SetPropertyValue("Department", ref CurrentValues.Department, value, OriginalValues.Department);
			}
		}

		/// <summary>
		/// Gets or sets the person's company phone number.
		/// </summary>
		/// <value>
		/// The value no longer than 15 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// phone number.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String BusinessPhoneNumber
		{
			get
			{
				return CurrentValues.BusinessPhone;
			}
			set
			{
				SetPropertyValue("BusinessPhoneNumber", ref CurrentValues.BusinessPhone, value, OriginalValues.BusinessPhone);
			}
		}

		/// <summary>
		/// Gets or sets the person's company fax phone number.
		/// </summary>
		/// <value>
		/// The value no longer than 15 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// phone number.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String BusinessFaxNumber
		{
			get
			{
				return CurrentValues.BusinessFax;
			}
			set
			{
				SetPropertyValue("BusinessFaxNumber", ref CurrentValues.BusinessFax, value, OriginalValues.BusinessFax);
			}
		}

		/// <summary>
		/// Gets or sets the business phone number extension.
		/// </summary>
		/// <value>
		/// The extension must be 5 characters or less. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// extension.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String BusinessPhoneExtension
		{
			get
			{
				return CurrentValues.BusinessPhoneExtension;
			}
			set
			{
				SetPropertyValue("BusinessPhoneExtension", ref CurrentValues.BusinessPhoneExtension, value, OriginalValues.BusinessPhoneExtension);
			}
		}

		/// <summary>
		/// Gets or sets the mobile phone number.
		/// </summary>
		/// <value>
		/// The value no longer than 15 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// phone number.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String MobilePhoneNumber
		{
			get
			{
				return CurrentValues.MobilePhone;
			}
			set
			{
				SetPropertyValue("MobilePhoneNumber", ref CurrentValues.MobilePhone, value, OriginalValues.MobilePhone);
			}
		}

		/// <summary>
		/// Gets or sets the first other phone number.
		/// </summary>
		/// <value>
		/// The value no longer than 15 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// phone number.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String OtherPhoneNumber1
		{
			get
			{
				return CurrentValues.OtherPhone1;
			}
			set
			{
				SetPropertyValue("OtherPhoneNumber1", ref CurrentValues.OtherPhone1, value, OriginalValues.OtherPhone1);
			}
		}

		/// <summary>
		/// Gets or sets the second other phone number.
		/// </summary>
		/// <value>
		/// The value no longer than 15 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// phone number.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String OtherPhoneNumber2
		{
			get
			{
				return CurrentValues.OtherPhone2;
			}
			set
			{
				SetPropertyValue("OtherPhoneNumber2", ref CurrentValues.OtherPhone2, value, OriginalValues.OtherPhone2);
			}
		}

		/// <summary>
		/// Gets or sets the third other phone number.
		/// </summary>
		/// <value>
		/// The value no longer than 15 characters. The string is trimmed of leading and trailing
		/// spaces when the value is set. No validation is done that the value is actually a valid
		/// phone number.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String OtherPhoneNumber3
		{
			get
			{
				return CurrentValues.OtherPhone3;
			}
			set
			{
				SetPropertyValue("OtherPhoneNumber3", ref CurrentValues.OtherPhone3, value, OriginalValues.OtherPhone3);
			}
		}

		/// <summary>
		/// Gets or sets the email address.
		/// </summary>
		/// <value>
		/// No validation is done that the value is actually a valid email address. The value no longer than
		/// 254 characters. The string is not altered in any way when the value is set.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String EmailAddress
		{
			get
			{
				return CurrentValues.EmailAddress;
			}
			set
			{
				SetPropertyValue("EmailAddress", ref CurrentValues.EmailAddress, value, OriginalValues.EmailAddress);
			}
		}

		/// <summary>
		/// Gets or sets the company web site address.
		/// </summary>
		/// <value>
		/// No validation is done that the value is actually a valid web address. The value no longer than
		/// 255 characters. The string is not altered in any way when the value is set.
		/// </value>
		/// <exception cref="ArgumentTooLongException">The value is too long.</exception>
		public String WebAddress
		{
			get
			{
				return CurrentValues.WebAddress;
			}
			set
			{
				SetPropertyValue("WebAddress", ref CurrentValues.WebAddress, value, OriginalValues.WebAddress);
			}
		}

		/// <summary>
		/// Gets or sets the inactive status of the person
		/// </summary>
		/// <value>
		/// <c>true</c> when the person is inactive; otherwise, <c>false</c>.
		/// </value>
		public Boolean IsInactive
		{
			get
			{
				return CurrentValues.IsInactive;
			}
			set
			{
				SetPropertyValue("IsInactive", ref CurrentValues.IsInactive, value, OriginalValues.IsInactive);
			}
		}

		/// <summary>
		/// Gets or sets a note about the person.
		/// </summary>
		/// <value>The note.</value>
		public String Note
		{
			get
			{
				return CurrentValues.Note;
			}
			set
			{
				SetPropertyValue("Note", ref CurrentValues.Note, value, OriginalValues.Note);
			}
		}

		/// <summary>
		/// Gets the last date the entity was modified.
		/// </summary>
		/// <value>
		/// <para>The date when the entity was persisted to the database in its current state. For new
		/// entities that have not been persisted, the value is null.</para>
		/// <para>This property is read only.</para>
		/// </value>
		public DateTime? LastModifiedAt
		{
			get
			{
				// DateTime.MinValue marks an entity that was never written. HasBeenWritten and
				// Rollback both depend on this mapping.
				return CurrentValues.AuditDate == DateTime.MinValue ? null : (DateTime?)CurrentValues.AuditDate;
			}
		}

		/// <summary>
		/// Gets who last modified the entity.
		/// </summary>
		/// <value>
		/// <para>The login name is the domain and user identities separated by a '\'.
		/// If the login name exceeds 128 characters,
		/// then the final 128 are stored. If the login name is not available from Windows,
		/// then the value stored is empty. Any database roles associated with the login name are
		/// discarded - they are not stored as part of the name.</para>
		/// <para>This property is read only.</para>
		/// </value>
		public String LastModifiedBy
		{
			get
			{
				return CurrentValues.AuditName;
			}
		}

		/// <summary>
		/// Gets whether [is primary estimating contact].
		/// </summary>
		/// <value>
		///   <c>true</c> if [is primary estimating contact]; otherwise, <c>false</c>.
		/// </value>
		public Boolean IsPrimaryEstimatingContact
		{
			get
			{
				return CurrentValues.IsPrimaryEstimatingContact;
			}
			internal set
			{
				SetPropertyValue("IsPrimaryEstimatingContact", ref CurrentValues.IsPrimaryEstimatingContact, value, OriginalValues.IsPrimaryEstimatingContact);
			}
		}

		#endregion

		#region Properties
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal Boolean SkipSetAudit { get; set; }

		internal override EntityDBTypes EntityDBTypes { get { return EntityDBTypes.AddressBook; } }

		internal EntityValues.PersonValues CurrentValues { get; set; }

		/// <summary>
		/// The snapshot is taken lazily, on first read. Every scalar setter reads OriginalValues
		/// before it stores the new value, so the snapshot holds the values from before the first
		/// change. After SetOriginalValuesToNull, the next read captures the values current at that
		/// moment.
		/// </summary>
		internal EntityValues.PersonValues OriginalValues
		{
			get
			{
				if (originalValues == null) { OriginalValues = CurrentValues.ShallowCopy(); }
				return originalValues;
			}
			private set
			{
				originalValues = value;
			}
		}

		internal override Boolean AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// A null snapshot means nothing has read OriginalValues since it was last cleared,
				// so the entity counts as unchanged without any comparison.
				if (originalValues == null) { return true; }
				// CompanyId and PersonAddressId are refreshed from the loaded company and address
				// first. Otherwise a replaced related entity could be compared on its old key.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		internal Guid CompanyId
		{
			get
			{
				// The key is recopied from the loaded company on every read, so a change to that
				// company's key shows up here. With no company loaded, the stored key is returned
				// unchanged.
				if (company != null) { CurrentValues.CompanyId = CompanyEntity.GetKey(company); }
				return CurrentValues.CompanyId;
			}
			set
			{
				CurrentValues.CompanyId = value;
			}
		}

		internal Int32 AddressId
		{
			get
			{
				// Same rule as CompanyId: a loaded address overrides the stored key on every read.
				if (address != null) { CurrentValues.PersonAddressId = AddressEntity.GetKey(address); }
				return CurrentValues.PersonAddressId;
			}
			set
			{
				CurrentValues.PersonAddressId = value;
			}
		}
		#endregion

		#region Overrides
		/// <summary>
		/// Derived from the audit date, not the Id, because a new person already has a non-empty
		/// Guid before it is ever written.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override Boolean HasBeenWritten { get { return LastModifiedAt.HasValue; } }

		/// <summary>
		/// Changes the <see cref="Entity.EntityState"/> to <see cref="EntityState.DeletePending"/>, regardless of
		/// the current entity state. To abort a pending delete, you can call with <see cref="AcceptChanges"/> to
		/// force an update from the database, or you can call <see cref="RejectChanges"/> to reject all changes.
		/// </summary>
		/// <remarks>
		/// <para>To write the delete to the database, call <see cref="AddressBookDBService.Write(PersonEntity)"/>.</para>
		/// </remarks>
		public override void Delete()
		{
			SetDeletePending();
		}
		#endregion

		#region Implementation of IEquatable<Person>
		/// <summary>
		/// Determines whether the specified <see cref="PersonEntity"/> is equal to the current <see cref="PersonEntity"/>.
		/// </summary>
		/// <remarks>
		/// <para>Two entities are considered equal if they have the same <see cref="DBConnectionInfoBase.DatabaseName"/> and
		/// the same <see cref="EstimatingConnectionInfo.ServerName"/> and the same unique <see cref="Id"/>.
		/// The exception to this rule is that the entities cannot have unassigned identity - for example
		/// null strings or Guid.Empty.</para>
		/// </remarks>
		/// <param name="other">The <see cref="PersonEntity"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="PersonEntity"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public Boolean Equals(PersonEntity other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Reference-equal instances count as equal even with Guid.Empty. Distinct instances
			// also need a compatible connection and the same non-empty Id.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id != Guid.Empty;
		}
		/// <summary>
		/// Determines whether the specified Object is equal to this instance.
		/// </summary>
		/// <param name="obj">The object to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="T:System.Object"/> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override Boolean Equals(Object obj)
		{
			PersonEntity entity = (obj as PersonEntity);

			return entity != null && Equals(entity);
		}
		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures such as a hash table.
		/// </returns>
		public override Int32 GetHashCode()
		{
			// hash code is computed from database name, server name, and ID. Name is not
			// considered because it is not immutable. Name and ID serve a similar purpose, however
			// the substance for the unique identity of an entity is from the underlying database Id.

			return ComputeHashCode(this.Id);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override String ToString()
		{
			return string.Format("<{0}> Id='{1}', Name='{2}'", GetType().Name, this.Id, this.Name);
		}

		#endregion

		#region Abstract/Internal
		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			// Replacements go through the setters, so CompanyId and PersonAddressId follow the new
			// entity.
			visitor.VisitEntity(company, e => Company = e);
			visitor.VisitEntity(address, e => Address = e);
		}

		/// <summary>
		/// Captures the identity and the audit fields, the values this class changes when a write
		/// is prepared (OnBeforeInsertOrUpdate) or when identity is reset, so Rollback can restore
		/// them.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return new RollbackData()
			{
				Id = Id,
				LastModifiedAt = LastModifiedAt,
				LastModifiedBy = LastModifiedBy
			};
		}

		internal override void Rollback(object rollbackData)
		{
			RollbackData data = (RollbackData)rollbackData;

			// Id goes through its tracked setter; the audit fields are written straight into
			// CurrentValues.
			Id = data.Id;
			// Null maps back to the DateTime.MinValue marker that LastModifiedAt reads as not
			// written.
			CurrentValues.AuditDate = data.LastModifiedAt ?? DateTime.MinValue;
			CurrentValues.AuditName = data.LastModifiedBy;
		}

		internal override void SetInvalidIdentity()
		{
			Id = Guid.NewGuid();
		}

		internal override void SerializeToCurrentValues()
		{
			// Assign current value reference properties CompanyId and
			// PersonAddressId to the respective entity IDs. If the entity is null,
			// then the current value remains untouched (i.e. it was either lazily loaded
			// or someone is attempting to mess with Current values.)

			ExecuteIfNotNull(company, () => { Company = company; });
			ExecuteIfNotNull(address, () => { Address = address; });
		}

		internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
		{
			// When the base read returns false, neither the company nor the address is resolved.
			if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
			{
				return false;
			}

			// The entities loaded before this read are kept so the recursive reads below receive
			// both the earlier and the current related entity.
			CompanyEntity originalCompany = this.company;
			AddressEntity originalAddress = this.address;

			if (readCache != null)
			{
				// The company is resolved from the cache only when a read is pending and the
				// options ask for it. Otherwise it is left for the lazy getter.
				if (this.IsCompanyReadPending && ShouldReadWithCompany(readOptions))
				{
					this.Company = readCache.CompanyCache.Resolve(serviceStrategyFactory, CompanyId);
				}

				if (this.IsAddressReadPending && ShouldReadWithAddress(readOptions))
				{
					this.Address = readCache.AddressCache.Resolve(serviceStrategyFactory, AddressId);
				}
			}

			// The recursion runs for both related entities even when no cache was available.
			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalCompany, this.company, readCaches);
			ReadRelatedEntities(serviceStrategyFactory, visitedEntities, originalAddress, this.address, readCaches);

			return true;
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		internal override void OnBeforeInsertOrUpdate(EntityWriteContext context)
		{
			// The base step runs even when auditing is skipped.
			base.OnBeforeInsertOrUpdate(context);

			// With SkipSetAudit, the existing audit name and date are left as they are.
			if (this.SkipSetAudit)
			{
				return;
			}

			// The audit information will once modified be overridden for
			// a new entity and any entity that has been modified.

			if (EntityStateNoUpdate == EntityState.AddPending || EntityStateNoUpdate == EntityState.Modified)
			{
				// Only new or modified entities are stamped; unchanged and delete-pending entities
				// keep their audit data. Login name and time come from the write context.
				CurrentValues.AuditName = context.GetLoginName();
				CurrentValues.AuditDate = context.WriteDateTime;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(String propertyName, ICollection<ValidationResult> results)
		{
			// Name and SortAsName use the not-null/empty check; the other strings are checked for
			// length only. Phone and fax numbers go through PhoneNumberValidator, not the length
			// constants above.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "Name", MaximumNameLength, this.Name, results);
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, "SortAsName", MaximumSortAsNameLength, this.SortAsName, results);
			StringValidator.TryValidatePropertyLength(propertyName, "JobTitle", MaximumJobTitleLength, this.JobTitle, results);
			StringValidator.TryValidatePropertyLength(propertyName, "Department", MaximumDepartmentLength, this.Department, results);

			PhoneNumberValidator.TryValidateProperty(propertyName, "BusinessPhoneNumber", this.BusinessPhoneNumber, results);
			PhoneNumberValidator.TryValidateProperty(propertyName, "BusinessFaxNumber", this.BusinessFaxNumber, results);
			PhoneNumberValidator.TryValidateProperty(propertyName, "MobilePhoneNumber", this.MobilePhoneNumber, results);
			PhoneNumberValidator.TryValidateProperty(propertyName, "OtherPhoneNumber1", this.OtherPhoneNumber1, results);
			PhoneNumberValidator.TryValidateProperty(propertyName, "OtherPhoneNumber2", this.OtherPhoneNumber2, results);
			PhoneNumberValidator.TryValidateProperty(propertyName, "OtherPhoneNumber3", this.OtherPhoneNumber3, results);
			StringValidator.TryValidatePropertyLength(propertyName, "BusinessPhoneExtension", MaximumBusinessPhoneExtensionLength, this.BusinessPhoneExtension, results);
			StringValidator.TryValidatePropertyLength(propertyName, "EmailAddress", MaximumEmailAddressLength, this.EmailAddress, results);
			StringValidator.TryValidatePropertyLength(propertyName, "WebAddress", MaximumWebAddressLength, this.WebAddress, results);

			// The audit name is validated against the internal 128-character limit.
			StringValidator.TryValidatePropertyLength(propertyName, "LastModifiedBy", MaximumLastModifiedByLength, this.LastModifiedBy, results);
		}

		#endregion

		#region Nested Types

		/// <summary>
		/// Rollback casts its argument to this type, so the object passed to it must come from
		/// GetDataForRollback of this class.
		/// </summary>
		private sealed class RollbackData
		{
			public Guid Id { get; set; }
			public DateTime? LastModifiedAt { get; set; }
			public string LastModifiedBy { get; set; }
		}

		#endregion
	}
}
