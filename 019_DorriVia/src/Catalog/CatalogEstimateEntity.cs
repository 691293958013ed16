using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Globalization;

using DorriVia.Data;

namespace DorriVia.Catalog
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class CatalogEstimateEntityCollection : CatalogEntityCollection<CatalogEstimateEntity>
	{
		public CatalogEstimateEntityCollection()
		{
		}

		public CatalogEstimateEntityCollection(IEnumerable<CatalogEstimateEntity> entities)
			: base(entities)
		{
		}
	}

	/// <summary>
	/// Provides information about an estimating database.
	/// </summary>
	/// <remarks>
	/// This class cannot be created without also dealing with the central database storage.
	/// All of the appropriated service registrations to provide for initialize the database
	/// are handle around the instance service provider.</remarks>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class CatalogEstimateEntity : CatalogEntity
	{
		/// <summary>
		/// The maximum length of an estimate name.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumNameLength = 100;

		/// <summary>
		/// Initializes a new instance of the <see cref="CatalogEstimateEntity"/> class.
		/// </summary>
		/// <param name="estimateConnectionInfo">The estimate connection information to provide the values of the instance.</param>
		/// <exception cref="ArgumentNullException"><paramref name="estimateConnectionInfo"/> is a null reference.</exception>
		public CatalogEstimateEntity(EstimateConnectionInfo estimateConnectionInfo)
			: this(new EntityValues.CatalogEstimateValues(estimateConnectionInfo), EntityState.AddPending)
		{
		}

		/// <summary>
		/// Wraps existing values without copying, so edits through this entity change the given
		/// values object.
		/// </summary>
		internal CatalogEstimateEntity(EntityValues.CatalogEstimateValues values, EntityState entityState)
			: base(entityState)
		{
			this.CurrentValues = values;
		}

		public override Guid GlobalRowIdentifier
		{
			get { return CurrentValues.GlobalRowIdentifier; }
			internal set { CurrentValues.GlobalRowIdentifier = value; }
		}

		public override DateTime? LastModifiedDate
		{
			get { return CurrentValues.LastModifiedDate; }
			internal set { CurrentValues.LastModifiedDate = value; }
		}

		public DateTime? LastModifiedByCurrentUser
		{
			get { return CurrentValues.LastModifiedByCurrentUser; }
			internal set { CurrentValues.LastModifiedByCurrentUser = value; }
		}

		/// <summary>
		/// Overload to set the identifier.
		/// </summary>
		public override Guid Id
		{
			get { return CurrentValues.Id; }
			internal set { CurrentValues.Id = value; }
		}

		/// <summary>
		/// Gets or sets the row-version of the entity data.
		/// </summary>
		public override SqlBinary RowVersion
		{
			get { return CurrentValues.RowVersion; }
			set { CurrentValues.RowVersion = value; }
		}

		/// <summary>
		/// Gets or sets the parent branch identifier (not to be confused with the IDPath).
		/// </summary>
		public override Guid? ParentBranchId
		{
			get { return CurrentValues.ParentBranchId; }

			// Goes through the change check so a new parent marks the entity changed; the other
			// identity members set the values directly with no change tracking.
			set { CheckValuePropertyValue("ParentBranchId", ref CurrentValues.ParentBranchId, value); }
		}

		public string Address
		{
			get { return CurrentValues.Address; }
			internal set { CheckStringPropertyChanged("Address", ref CurrentValues.Address, value); }
		}

		public string City
		{
			get { return CurrentValues.City; }
			internal set { CheckStringPropertyChanged("City", ref CurrentValues.City, value); }
		}

		public string ClientName
		{
			// The public name ClientName maps to the ClientPersonName field; the change
			// notification uses the public name.
			get { return CurrentValues.ClientPersonName; }
			internal set { CheckStringPropertyChanged("ClientName", ref CurrentValues.ClientPersonName, value); }
		}

		public string Country
		{
			get { return CurrentValues.Country; }
			internal set { CheckStringPropertyChanged("Country", ref CurrentValues.Country, value); }
		}

		/// <summary>
		/// The date the estimate was created.
		/// </summary>
		public DateTime CreatedDate
		{
			// CreatedDate is stored in the BuildDate field.
			get { return CurrentValues.BuildDate; }
			internal set { CheckValuePropertyValue("CreatedDate", ref CurrentValues.BuildDate, value); }
		}

		/// <summary>
		/// The estimating connection information.
		/// </summary>
		public EstimateConnectionInfo EstimateConnectionInfo
		{
			get { return CurrentValues.EstimateConnectionInfo; }
		}

		/// <summary>
		/// Estimator username of estimate.
		/// </summary>
		public string Estimator
		{
			get { return CurrentValues.Estimator; }
			internal set { CheckStringPropertyChanged("Estimator", ref CurrentValues.Estimator, value); }
		}

		/// <summary>
		/// Quantity of estimate building materials.
		/// </summary>
		public double JobSize
		{
			get { return CurrentValues.JobSize; }
			internal set { CheckValuePropertyValue("JobSize", ref CurrentValues.JobSize, value); }
		}

		/// <summary>
		/// LastLocked time of the estimate.
		/// </summary>
		public DateTime? LastLockedAt
		{
			get { return CurrentValues.LastLockedAt; }
			internal set { CheckValuePropertyValue("LastLockedAt", ref CurrentValues.LastLockedAt, value); }
		}

		/// <summary>
		/// LastLocked username of the estimate.
		/// </summary>
		public string LastLockedBy
		{
			get { return CurrentValues.LastLockedBy; }
			internal set { CheckStringPropertyChanged("LastLockedBy", ref CurrentValues.LastLockedBy, value); }
		}

		/// <summary>
		/// LastLocked computer name where lock was taken.
		/// </summary>
		public string LastLockedMachineName
		{
			get { return CurrentValues.LastLockedMachineName; }
			internal set { CheckStringPropertyChanged("LastLockedMachineName", ref CurrentValues.LastLockedMachineName, value); }
		}

		/// <summary>
		/// Last accessed username of the estimate.
		/// </summary>
		public string LastAccessedUser
		{
			// LastAccessedUser is stored in the LastUser field.
			get { return CurrentValues.LastUser; }
			internal set { CheckStringPropertyChanged("LastAccessedUser", ref CurrentValues.LastUser, value); }
		}

		public int LockState
		{
			get { return CurrentValues.LockState; }
			internal set { CheckValuePropertyValue("LockState", ref CurrentValues.LockState, value); }
		}

		/// <summary>
		/// Content pack for migrated estimates.
		/// </summary>
		/// <remarks>A null reference for no migration path or not an estimate.</remarks>
		public string MigrationPath
		{
			// MigrationPath is stored in the FullPathPvMigration field.
			get { return CurrentValues.FullPathPvMigration; }
			internal set { CheckStringPropertyChanged("MigrationPath", ref CurrentValues.FullPathPvMigration, value); }
		}

		public Guid? SessionLockId
		{
			get { return CurrentValues.SessionLockId; }
			internal set { CheckValuePropertyValue("SessionLockId", ref CurrentValues.SessionLockId, value); }
		}

		public string State
		{
			get { return CurrentValues.State; }
			internal set { CheckStringPropertyChanged("State", ref CurrentValues.State, value); }
		}

		public IList<string> JobClasses
		{
			get
			{
				// Builds a new list of sixteen entries on every read, in slot order 01 to 16;
				// changing the list does not change the entity, and empty slots appear as whatever
				// the fields hold.
				return new List<string>
				{
					CurrentValues.UserJobClass01,
					CurrentValues.UserJobClass02,
					CurrentValues.UserJobClass03,
					CurrentValues.UserJobClass04,
					CurrentValues.UserJobClass05,
					CurrentValues.UserJobClass06,
					CurrentValues.UserJobClass07,
					CurrentValues.UserJobClass08,
					CurrentValues.UserJobClass09,
					CurrentValues.UserJobClass10,
					CurrentValues.UserJobClass11,
					CurrentValues.UserJobClass12,
					CurrentValues.UserJobClass13,
					CurrentValues.UserJobClass14,
					CurrentValues.UserJobClass15,
					CurrentValues.UserJobClass16
				};
			}
		}

		public string ZipCode
		{
			get { return CurrentValues.ZipCode; }
			internal set { CheckStringPropertyChanged("ZipCode", ref CurrentValues.ZipCode, value); }
		}

		public bool HideFromUser
		{
			get { return CurrentValues.HideFromUser; }
			internal set { CheckValuePropertyValue("HideFromUser", ref CurrentValues.HideFromUser, value); }
		}

		/// <summary>
		/// Plain auto-properties are not part of CurrentValues, so they are not tracked as changes.
		/// </summary>
		public string LoginName
		{
			get;
			internal set;
		}

		public object Tag
		{
			get;
			set;
		}

		internal EntityValues.CatalogEstimateValues CurrentValues
		{
			get;
			set;
		}

		#region Methods
		/// <summary>
		/// Sets the working branch of this object.
		/// </summary>
		/// <param name="branch">The base branch to set.</param>
		/// <exception cref="ArgumentNullException"><paramref name="branch"/> cannot be null.</exception>
		public void SetBranch(CatalogBranchEntity branch)
		{
			if (branch == null)
			{
				throw new ArgumentNullException("branch");
			}

			// Only the branch Id is kept; the branch object itself is not retained.
			ParentBranchId = branch.Id;
		}

		#endregion

		#region Virtual Methods
		/// <summary>
		/// Returns a string that represents this instance.
		/// </summary>
		/// <returns>Returns the name of the database.</returns>
		public override string ToString()
		{
			return String.Format(CultureInfo.InvariantCulture,
			                     "Name='{0}', EstimateId={1}, Database='{2}', Modified='{3}', State={4}",
			                     new Object[]
			                     {
				                     EstimateConnectionInfo.Name,
				                     EstimateConnectionInfo.Id,
				                     EstimateConnectionInfo.DBConnectionInfo.Name,
				                     (LastModifiedByCurrentUser.HasValue) ? (object)LastModifiedByCurrentUser.Value.ToLocalTime() : String.Empty,
				                     EntityState
			                     });
		}
		#endregion
	}
}
