using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
  /// <summary>
  /// An error that occurred during an external report database creation or generation.
  /// This error is associated with an <see cref="ExternalReportDBConfigurationEntity"/>.
  /// </summary>
  [EntityCollectionType(typeof(ExternalReportDBErrorEntityCollection))]
  public sealed class ExternalReportDBErrorEntity : Entity, IEquatable<ExternalReportDBErrorEntity>
  {
    // Transient values are not part of entity change detection, won't contribute to hash code, used for comparison, and use Deleted for deleted state.
    private ExternalReportDBConfigurationEntity parentEntity;
    private ExternalReportDBErrorValues originalValues;

    /// <summary>
    /// Constructs an external report's error.
    /// </summary>
    public ExternalReportDBErrorEntity() : this(new ExternalReportDBErrorValues(), EntityState.AddPending)
    {
      // A new error gets a non-positive pseudo Id until it is written, plus the machine name and
      // UTC time at construction.
      Id = NextPseudoInt32Id;
      CurrentValues.MachineName = Environment.MachineName;
      CurrentValues.UtcOccurredAt = DateTime.UtcNow;
    }

    internal ExternalReportDBErrorEntity(ExternalReportDBErrorValues values, EntityState entityState) : base(entityState)
    {
      // The values object is used as given, with no null check or defaults.
      CurrentValues = values;
    }

    /// <summary>
    /// The connection information to the database from where the entity was read, or <see langword="null"/> if the entity was not read from a database.
    /// </summary>
    public new EstimateDBConnectionInfo ConnectionInfo
    {
        get
        {
            return (EstimateDBConnectionInfo)base.ConnectionInfo;
        }
        internal set
        {
            base.ConnectionInfo = value;
        }
    }

    /// <summary>
    /// The date and time at which the error occurred.
    /// </summary>
    /// <remarks>
    /// This is the local date time and is converted from the stored UTC timestamp.
    /// </remarks>
    public DateTime OccurredAt => CurrentValues.UtcOccurredAt.ToLocalTime();

    /// <summary>
    /// The global unique ID of the source estimate for which this error applies.
    /// </summary>
    public Guid EstimateGlobalDataSourceId
    {
      get { return CurrentValues.EstimateGlobalDataSourceId; }
      internal set { SetPropertyValue(nameof(EstimateGlobalDataSourceId), ref CurrentValues.EstimateGlobalDataSourceId, value, OriginalValues.EstimateGlobalDataSourceId); }
    }

    /// <summary>
    /// The error message for the specific estimate for which the error applies.
    /// </summary>
    public string ErrorMessage
    {
      get { return CurrentValues.Error; }
      internal set { SetPropertyValue(nameof(ErrorMessage), ref CurrentValues.Error, value, OriginalValues.Error); }
    }

    internal ExternalReportDBConfigurationEntity ParentEntity
    {
      get { return parentEntity; }
      set
      {
        // The old Id is read through ParentId, which refreshes it from the current parent first.
        int oldParentId = ParentId;
        ParentId = ExternalReportDBConfigurationEntity.GetKey(value);
        bool parentChanged = ExternalReportDBConfigurationEntity.GetKey(value) != oldParentId;
        parentEntity = value;
        // Only a change of parent key makes an unchanged error Modified; a parent with the same
        // key changes no state.
        if (parentChanged && EntityStateNoUpdate == EntityState.Unchanged)
        {
          EntityState = EntityState.Modified;
        }
      }
    }

    internal ExternalReportDBErrorValues CurrentValues { get; }
    internal ExternalReportDBErrorValues OriginalValues
    {
      get
      {
        if (originalValues == null) OriginalValues = CurrentValues.ShallowCopy();
        return originalValues;
      }
      private set { originalValues = value; }
    }

    internal override bool AreCurrentValuesEqualToOriginalValues
    {
      get
      {
        if (originalValues == null) return true;
        SerializeToCurrentValues();
        return CurrentValues.ValuesEqual(OriginalValues);
      }
    }

    internal int Id
    {
      get { return CurrentValues.Id; }
      set { CurrentValues.Id = value; }
    }
    internal int ParentId
    {
      get
      {
        // A live parent overrides the stored foreign key, so a parent's new Id after insert is
        // picked up.
        if (ParentEntity != null)
        {
          CurrentValues.ExternalReportDBConfigurationId = ExternalReportDBConfigurationEntity.GetKey(ParentEntity);
        }
        return CurrentValues.ExternalReportDBConfigurationId;
      }
      set { CurrentValues.ExternalReportDBConfigurationId = value; }
    }

    internal override EntityDBTypes EntityDBTypes => EntityDBTypes.EstimateDB;

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool HasBeenWritten => Id > 0;

    /// <summary>
    /// Deleting is not supported on this entity type.
    /// </summary>
    public override void Delete()
    {
      throw CreateDeleteNotSupportedException();
    }

    /// <inheritdoc/>
    public bool Equals(ExternalReportDBErrorEntity other)
    {
      if (other == null) return false;
      if (ReferenceEquals(this, other)) return true;
      // Equality needs a compatible connection and the same positive Id; unsaved errors are equal
      // only to themselves.
      return IsCompatibleConnectionInfo(other.ConnectionInfo) && Id == other.Id && Id > 0;
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
      var entity = obj as ExternalReportDBErrorEntity;
      return entity != null && Equals(entity);
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
      return this.ComputeHashCode(Id);
    }

    /// <inheritdoc/>
    public override string ToString()
    {
      return "<" + GetType().Name + "> ErrorMessage=\"" + ErrorMessage + "\"";
    }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
    {
      visitor.VisitEntity(parentEntity, e => ParentEntity = e);
    }

    internal override object GetDataForRollback()
    {
      return Id;
    }

    internal override void Rollback(object rollbackData)
    {
      Id = (int)rollbackData;
    }

    internal override void SetInvalidIdentity()
    {
      Id = NextPseudoInt32Id;
    }

    /// <summary>
    /// Serializes the transient entity state to the current values (must be called before using <see cref="CurrentValues"/> if there is any chance they are out of date).
    /// </summary>
    internal override void SerializeToCurrentValues()
    {
      CurrentValues.ExternalReportDBConfigurationId = ParentId;
    }

    internal override void SetOriginalValuesToNull()
    {
      // This clears the snapshot, so the values count as unchanged until one is taken again on
      // next access.
      OriginalValues = null;
    }

    /// <inheritdoc/>
    protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
    {
      // An error must have a parent entity or a parent Id.
      ValueValidator.TryValidatePropertyParentEntity(propertyName, nameof(ParentEntity), ParentEntity, ParentId, results);
    }

    internal static bool ShouldReadWithParentEntity(EntityReadOptions readOptions)
    {
      return readOptions != null && readOptions.ShouldReadWith(typeof(ExternalReportDBErrorEntity), typeof(ExternalReportDBConfigurationEntity), nameof(ParentEntity));
    }
  }
}
