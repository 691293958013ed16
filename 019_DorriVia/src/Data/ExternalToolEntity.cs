using System;
using System.Collections.Generic;
using System.Linq;
using ComponentModel = System.ComponentModel;
using DataAnnotations = System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
	/// <summary>
	/// Entity class representing an external tool.
	/// </summary>
	[EntityCollectionType(typeof(ExternalToolEntityCollection))]
	internal sealed class ExternalToolEntity : Entity, IEquatable<ExternalToolEntity>
	{
		/// <summary>
		/// The maximum length of the <see cref="Command"/> property.
		/// </summary>
		[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
		public const Int32 MaximumCommandLength = 260;

		/// <summary>
		/// The maximum length of the <see cref="InitialDirectory"/> property.
		/// </summary>
		[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Advanced)]
		public const Int32 MaximumInitialDirectoryLength = 260;

		ExternalReportDBConfigurationEntity externalReportDBConfiguration;
		ExternalToolValues originalValues;

		internal ExternalToolEntity() : this(new ExternalToolValues(), EntityState.AddPending)
		{
			Id = NextPseudoInt32Id;
		}

		internal ExternalToolEntity(ExternalToolValues values, EntityState entityState) : base(entityState)
		{
			CurrentValues = values;
		}

		#region Entity Object Model Properties

		/// <summary>
		/// Gets the connection information.
		/// </summary>
		/// <value>The connection information.</value>
		public new EstimateDBConnectionInfo ConnectionInfo
		{
			get { return (EstimateDBConnectionInfo)base.ConnectionInfo; }
			internal set { base.ConnectionInfo = value; }
		}

		/// <summary>
		/// Gets the name of the user who created the external tool.
		/// </summary>
		/// <value>The name of the user.</value>
		public String UserName
		{
			get { return CurrentValues.UserName; }
			internal set
			{
				// Null is stored as an empty string, so the getter never returns null and
				// validation can call Trim safely.
				value = value ?? String.Empty;
				SetPropertyValue(nameof(UserName), ref CurrentValues.UserName, value, OriginalValues.UserName);
			}
		}

		/// <summary>
		/// Gets or sets the title (name) of the external tool.
		/// </summary>
		/// <value>The title.</value>
		public String Title
		{
			get { return CurrentValues.Title; }
			set
			{
				value = value ?? String.Empty;
				SetPropertyValue(nameof(Title), ref CurrentValues.Title, value, OriginalValues.Title);
			}
		}

		/// <summary>
		/// Gets or sets the command.
		/// </summary>
		/// <value>The command.</value>
		public String Command
		{
			get { return CurrentValues.Command; }
			set
			{
				value = value ?? String.Empty;
				SetPropertyValue(nameof(Command), ref CurrentValues.Command, value, OriginalValues.Command);
			}
		}

		/// <summary>
		/// Gets or sets command line arguments.
		/// </summary>
		/// <value>The command line arguments.</value>
		public String Arguments
		{
			get { return CurrentValues.Arguments; }
			set
			{
				value = value ?? String.Empty;
				SetPropertyValue(nameof(Arguments), ref CurrentValues.Arguments, value, OriginalValues.Arguments);
			}
		}

		/// <summary>
		/// Gets or sets the initial directory.
		/// </summary>
		/// <value>The initial directory.</value>
		public String InitialDirectory
		{
			get { return CurrentValues.InitialDirectory; }
			set
			{
				value = value ?? String.Empty;
				SetPropertyValue(nameof(InitialDirectory), ref CurrentValues.InitialDirectory, value, OriginalValues.InitialDirectory);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether external data should be generated.
		/// </summary>
		/// <value><c>true</c> if external data should be generated; otherwise, <c>false</c>.</value>
		public Boolean GenerateExternalData
		{
			get { return CurrentValues.GenerateExternalData; }
			set { SetPropertyValue(nameof(GenerateExternalData), ref CurrentValues.GenerateExternalData, value, OriginalValues.GenerateExternalData); }
		}

		#endregion Entity Object Model Properties

		#region Association Accessors/Mutators

		/// <summary>
		/// Gets or sets the parent report DB configuration.
		/// </summary>
		/// <value>The external report DB configuration.</value>
		internal ExternalReportDBConfigurationEntity ExternalReportDBConfiguration
		{
			get
			{
				// A configuration that has since been deleted is dropped from the cached
				// reference, which may make a lazy read due.
				externalReportDBConfiguration = CheckEntityDeleted(externalReportDBConfiguration);
				if (IsExternalReportDBConfigurationReadPending)
				{
					// The lazy read loads every configuration on this connection and picks one by
					// id; if none matches, the link becomes null.
					var result = ReportingService.ReadExternalReportDBConfigurationsInternal(ConnectionInfo, false, false);

					// This assignment goes through the setter, so the change tracking and stored
					// id follow the configuration that was read.
					ExternalReportDBConfiguration = result.FirstOrDefault(c => c.Id == ExternalReportDBConfigurationId);
				}
				return externalReportDBConfiguration;
			}

			set
			{
				// The object and its key are set together, so the stored id is 0 when the value is
				// null or deleted.
				SetPropertyValue(nameof(ExternalReportDBConfiguration), ref externalReportDBConfiguration, value,
					ref CurrentValues.ExternalReportDBConfigurationId,
					() => OriginalValues.ExternalReportDBConfigurationId,
					ExternalReportDBConfigurationEntity.GetKey(value));
			}
		}

		#endregion Association Accessors/Mutators

		#region Internal Properties

		internal Boolean IsExternalReportDBConfigurationReadPending
		{
			// A read is due only when an id is stored, no object is cached and lazy reading is on;
			// an id of 0 means no configuration.
			get { return ExternalReportDBConfigurationId != 0 && externalReportDBConfiguration == null && IsLazyReadingEnabled; }
		}

		internal Int32 ExternalReportDBConfigurationId
		{
			get
			{
				// transient external report DB configuration may already be populated though not yet saved
				// use its id if so, else return the original id since that must be the one we're looking for
				if (externalReportDBConfiguration != null)
					CurrentValues.ExternalReportDBConfigurationId = ExternalReportDBConfigurationEntity.GetKey(externalReportDBConfiguration);

				return CurrentValues.ExternalReportDBConfigurationId;
			}
			set { CurrentValues.ExternalReportDBConfigurationId = value; }
		}

		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.EstimateDB; }
		}

		internal ExternalToolValues CurrentValues { get; }
		internal ExternalToolValues OriginalValues
		{
			get
			{
				if (originalValues == null)
					OriginalValues = CurrentValues.ShallowCopy();

				return originalValues;
			}
			private set { originalValues = value; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				if (originalValues == null)
					return true;

				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		internal Int32 Id
		{
			get { return CurrentValues.Id; }
			set { CurrentValues.Id = value; }
		}

		#endregion Internal Properties

		#region Protected Methods

		[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			get { return Id > 0; }
		}

		#endregion Protected Methods

		#region Public Methods

		/// <summary>
		/// Deletes this instance.
		/// </summary>
		public override void Delete()
		{
			// Unlike the report DB entities, tools can be deleted; they are only marked and
			// removed when saved.
			SetDeletePending();
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>
		///    <c>true</c> if the specified <see cref="System.Object"/> is equal to
		/// this instance; otherwise, <c>false</c>.
		/// </returns>
		public bool Equals(ExternalToolEntity other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			// Unsaved tools (Id of 0 or less) are equal only to themselves.
			return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object"/> is equal to this
		/// instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance;
		/// otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(Object obj)
		{
			ExternalToolEntity other = obj as ExternalToolEntity;
			return other != null && Equals(other);
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures
		/// like a hash table.
		/// </returns>
		public override int GetHashCode()
		{
			// The hash uses only Id, so a tool kept in a hash set must be re-added after a save
			// changes its Id.
			return this.ComputeHashCode(Id);
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>
		/// A <see cref="System.String"/> that represents this instance.
		/// </returns>
		public override string ToString()
		{
			return "<" + GetType().Name + "> " + nameof(Title) + "='" + Title + "'";
		}

		#endregion Public Methods

		#region Internal Static Methods

		internal static int GetKey(ExternalToolEntity entity)
		{
			// Deleted or delete-pending tools give key 0, the same as no tool.
			if (entity == null || entity.IsEntityStateDeletedOrDeletePending)
				return 0;
			return entity.Id;
		}

		#endregion Internal Static Methods

		#region IVisitableEntity Members

		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
			visitor.VisitEntity(externalReportDBConfiguration, e => ExternalReportDBConfiguration = e);
		}

		#endregion IVisitableEntity Members

		#region IRollbackTarget Members

		/// <summary>
		/// Only Id is rolled back, restoring the pseudo id given out before a failed insert.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return Id;
		}

		internal override void Rollback(Object rollbackData)
		{
			Id = (int)rollbackData;
		}

		#endregion IRollbackTarget Members

		#region IAutomaticIdentity Members

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		#endregion IAutomaticIdentity Members

		#region IStatePersistent Members

		internal override void SerializeToCurrentValues()
		{
			// Assigning the cached configuration to itself refreshes the stored id after the
			// configuration is saved; nothing happens when none is linked.
			Entity.ExecuteIfNotNull(externalReportDBConfiguration, () => ExternalReportDBConfiguration = externalReportDBConfiguration);
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		#endregion IStatePersistent Members

		#region IValidating Members

		[ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		protected override void TryValidateProperty(String propertyName, ICollection<DataAnnotations.ValidationResult> results)
		{
			// The user name has a length limit but may be empty; 128 is the limit.
			StringValidator.TryValidatePropertyLength(propertyName, nameof(UserName), 128, UserName, results);
			// Title and Command are trimmed before they are checked, so text made only of
			// whitespace fails the not-empty rule; Title has no real length limit.
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Title), Int32.MaxValue, Title.Trim(), results);
			StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Command), MaximumCommandLength, Command.Trim(), results);
			// The initial directory may be empty, but it may be no longer than 260 characters.
			StringValidator.TryValidatePropertyLength(propertyName, nameof(InitialDirectory), MaximumInitialDirectoryLength, InitialDirectory, results);
		}

		#endregion IValidating Members

		#region Internal Static Methods

		internal static bool ShouldReadWithExternalReportDBConfiguration(EntityReadOptions readOptions)
		{
			return readOptions != null &&
				readOptions.ShouldReadWith(typeof(ExternalToolEntity),
					typeof(ExternalReportDBConfigurationEntity), nameof(ExternalReportDBConfiguration));
		}

		#endregion Internal Static Methods
	}
}
