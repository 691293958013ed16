/*
 * Report layout entity whose scalar fields live in a ReportLayoutValues object. Setters route
 * changes through SetPropertyValue against a shallow snapshot of the original values, and that
 * snapshot is taken lazily on first need. The user and detail are related entities loaded on
 * demand: their getters read through SecurityService or LayoutService while a read is pending.
 * ReadRelatedEntities can instead resolve the user from a per-connection read cache. Identity is
 * the integer Id, and equality also requires compatible connection info.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.ConstrainedExecution;

using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;

namespace DorriVia.Data
{
  internal sealed class ReportLayoutEntity : Entity, IEquatable<ReportLayoutEntity>
  {
    /// <summary>
    /// Stays null until the first access to OriginalValues. While it is null,
    /// AreCurrentValuesEqualToOriginalValues reports the entity as unchanged.
    /// </summary>
    private ReportLayoutValues originalValues;

    internal ReportLayoutEntity()
      : this(new ReportLayoutValues(), EntityState.AddPending)
    {
      // A new, add-pending entity gets a placeholder identity from NextPseudoInt32Id.
      Id = NextPseudoInt32Id;
    }

    internal ReportLayoutEntity(ReportLayoutValues values, EntityState entityState)
      : base(entityState)
    {
      CurrentValues = values;
    }

    public EstimateDBConnectionInfo ConnectionInfo
    {
      get { return (EstimateDBConnectionInfo)(base.ConnectionInfo); }
      internal set { base.ConnectionInfo = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal const int MaximumNameLength = 50;

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal const int MaximumReportTypeLength = 50;

    [Key]
    public string Name
    {
      get { return CurrentValues.Name; }
      internal set { SetPropertyValue(nameof(Name), ref CurrentValues.Name, value, OriginalValues.Name); }
    }

    public string Comment
    {
      get { return CurrentValues.Comment; }
      internal set { SetPropertyValue(nameof(Comment), ref CurrentValues.Comment, value, OriginalValues.Comment); }
    }

    [Key]
    public string ReportType
    {
      get { return CurrentValues.ReportType; }
      internal set { SetPropertyValue(nameof(ReportType), ref CurrentValues.ReportType, value, OriginalValues.ReportType); }
    }
    
    private SecurityUserEntity user;

    [Key]
    public SecurityUserEntity User
    {
      get
      {
        user = CheckEntityDeleted(user);
        // The lazy load reads every user and matches CurrentValues.UserName case-insensitively. If
        // no user matches, User becomes null. Assigning through the setter keeps the stored name
        // in step with the entity.
        if (IsUserReadPending)
        {
          var database = new SecurityService(ConnectionInfo);
          var users = database.ReadUsers();
          User = users.FirstOrDefault(u => 0 == string.Compare(u.Name, CurrentValues.UserName, StringComparison.OrdinalIgnoreCase));
        }
        return user;
      }
      set
      {
        // Stores the entity and writes its name key into CurrentValues.UserName. The
        // OriginalValues lambda is only evaluated when the setter needs it, and names are compared
        // ignoring case.
        SetPropertyValue(nameof(User), ref user, value, ref CurrentValues.UserName, () => OriginalValues.UserName, SecurityUserEntity.GetNameKey(value), StringComparer.OrdinalIgnoreCase);
      }
    }

    public bool IsUserReadPending
    {
      // A read is pending only when a user name is recorded, no user entity is loaded yet, and
      // lazy reading is enabled.
      get { return !string.IsNullOrEmpty(UserName) && (null == user) && IsLazyReadingEnabled; }
    }

    private ReportLayoutDetailEntity detail;

    public ReportLayoutDetailEntity Detail
    {
      get
      {
        detail = CheckEntityDeleted(detail);
        // The detail is read by this layout's Id through a new LayoutService on each pending
        // access.
        if (IsDetailReadPending)
        {
          var service = new LayoutService(ConnectionInfo);
          Detail = service.ReadReportLayoutDetail(Id);
        }

        // An unwritten entity has nothing to read, so it gets an empty detail instead of null.
        if ((EntityState.AddPending == EntityState) && (null == detail))
        {
          Detail = new ReportLayoutDetailEntity();
        }

        return detail;
      }
      internal set
      {
        detail = value;
        // Links the detail back to this layout as its parent entity.
        detail.ParentEntity = this;
      }
    }

    public bool IsDetailReadPending
    {
      // HasBeenWritten is false while AddPending, so new entities never attempt a database read
      // for their detail.
      get { return HasBeenWritten && (null == detail) && IsLazyReadingEnabled; }
    }

    internal ReportLayoutValues CurrentValues { get; }

    internal ReportLayoutValues OriginalValues
    {
      get
      {
        if (null == originalValues)
        {
          // The snapshot is taken on first access. In a setter call such as Name's, the
          // OriginalValues.Name argument is evaluated before SetPropertyValue runs. The snapshot
          // therefore holds the value from before the first change.
          OriginalValues = CurrentValues.ShallowCopy();
        }
        return originalValues;
      }
      private set { originalValues = value; }
    }

    internal override bool AreCurrentValuesEqualToOriginalValues
    {
      get
      {
        if (null == originalValues)
        {
          return true;
        }

        // Pushes any loaded user and detail back through their setters, so UserName is current
        // before the comparison.
        SerializeToCurrentValues();
        return CurrentValues.ValuesEqual(OriginalValues);
      }
    }

    internal bool IsNameOrReportTypeModified
    {
      // Only Name and ReportType are compared here, and only while EntityStateNoUpdate is
      // Modified.
      get { return (EntityStateNoUpdate == EntityState.Modified) && ((CurrentValues.Name != OriginalValues.Name) || (CurrentValues.ReportType != OriginalValues.ReportType)); }
    }

    internal int Id
    {
      get { return CurrentValues.Id; }
      set { CurrentValues.Id = value; }
    }

    internal override EntityDBTypes EntityDBTypes
    {
      get { return EntityDBTypes.EstimateDB; }
    }

    internal string UserName
    {
      get
      {
        if (null != user)
        {
          // A loaded user entity takes precedence: its name key overwrites the stored name on
          // every read.
          CurrentValues.UserName = SecurityUserEntity.GetNameKey(user);
        }
        return CurrentValues.UserName;
      }
      set { CurrentValues.UserName = value; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override bool HasBeenWritten
    {
      // Any state other than AddPending counts as written.
      get { return EntityState.AddPending != EntityState; }
    }

    public override void Delete()
    {
      // Report layouts cannot be deleted through the entity; this always throws.
      throw CreateDeleteNotSupportedException();
    }

    public bool Equals(ReportLayoutEntity other)
    {
      if (null == other) return false;
      if (ReferenceEquals(this, other)) return true;
      // An Id of zero or below never compares equal, except for the same reference.
      return IsCompatibleConnectionInfo(other.ConnectionInfo) && (Id == other.Id) && (Id > 0);
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as ReportLayoutEntity);
    }

    public override int GetHashCode()
    {
      // The hash uses only Id, so entities that are equal under Equals hash alike.
      return ComputeHashCode(Id);
    }

    public override string ToString()
    {
      return $"<{GetType().Name}> {nameof(Name)}='{Name}' {nameof(ReportType)}='{ReportType}'";
    }

    static internal int GetKey(ReportLayoutEntity entity)
    {
      // Returns 0 for a null entity or one that is deleted or pending deletion.
      return ((null != entity) && !entity.IsEntityStateDeletedOrDeletePending) ? entity.Id : 0;
    }

    internal override void VisitRelatedEntities(EntityVisitor visitor)
    {
      // The visitor may swap in another entity, which is then assigned through the matching
      // setter.
      visitor.VisitEntity(user, e => { User = e; });
      visitor.VisitEntity(detail, e => { Detail = e; });
    }

    internal override object GetDataForRollback()
    {
      // Only Id is saved for rollback, and Rollback restores exactly that integer.
      return Id;
    }

    internal override void Rollback(object rollbackData)
    {
      Id = (int)rollbackData;
    }

    internal override void SetInvalidIdentity()
    {
      // Replaces the Id with a fresh placeholder from NextPseudoInt32Id.
      Id = NextPseudoInt32Id;
    }

    internal override void SerializeToCurrentValues()
    {
      // Each assignment reassigns the field to itself, which reruns the setter side effects (the
      // user-name sync and the detail's parent link).
      ExecuteIfNotNull(user, () => User = user);
      ExecuteIfNotNull(detail, () => Detail = detail);
    }

    internal override bool ReadRelatedEntities(IServiceStrategyFactory serviceStrategyFactory, ISet<Entity> visitedEntities, EntityReadOptions readOptions, IDictionary<ConnectionInfo, EntityReadCacheSet> readCaches, out EntityReadCacheSet readCache)
    {
      // When the base reports false, no related reads are done here.
      if (!base.ReadRelatedEntities(serviceStrategyFactory, visitedEntities, readOptions, readCaches, out readCache))
      {
        return false;
      }

      if (readCache != null)
      {
        if (IsUserReadPending && ShouldReadWithUser(readOptions))
        {
          // The user is resolved by name from the shared read cache, not by a separate
          // SecurityService query.
          User = readCache.SecurityUserByNameCache.Resolve(serviceStrategyFactory, UserName);
        }

        if (IsDetailReadPending)
        {
          ShouldReadWithDetail(readOptions);
        }
      }

      return true;
    }

    internal override void SetOriginalValuesToNull()
    {
      OriginalValues = null;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
    {
      // Name must be non-null, non-empty and at most 50 characters. ReportType is checked only
      // against its 50-character limit.
      StringValidator.TryValidatePropertyNotNullEmptyLength(propertyName, nameof(Name), MaximumNameLength, Name, results);
      StringValidator.TryValidatePropertyLength(propertyName, nameof(ReportType), MaximumReportTypeLength, ReportType, results);
    }

    static internal bool ShouldReadWithDetail(EntityReadOptions readOptions)
    {
      // Null options mean nothing is read eagerly.
      return (readOptions != null) && readOptions.ShouldReadWith(typeof(ReportLayoutEntity), typeof(ReportLayoutDetailEntity), nameof(Detail));
    }

    static internal bool ShouldReadWithUser(EntityReadOptions readOptions)
    {
      return (readOptions != null) && readOptions.ShouldReadWith(typeof(ReportLayoutEntity), typeof(SecurityUserEntity), nameof(User));
    }
  }
}
