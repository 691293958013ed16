/*
 * Represents an addon at estimate level whose values live in an EstimateAddonValues object held by
 * the base entity; the typed properties here only cast the base's CurrentValues, OriginalValues
 * and ConnectionInfo. Change detection compares a snapshot taken by
 * CopyCurrentValuesToOriginalValues with the current values, and identity rests on Id and
 * connection info alone.
 */
using System;

namespace DorriVia.Data
{
  using EntityValues;

  /// <summary>
  /// Addon at the estimate level. Similar to an <see cref="ItemAddonEntity"/>.
  /// </summary>
  [EntityCollectionType(typeof(EstimateAddonEntityCollection))]
  internal sealed class EstimateAddonEntity : 
    AddonEntity,
    IEquatable<EstimateAddonEntity>
  {
    /// <summary>
    /// New entities start pending addition, with empty values and an Id taken from
    /// NextPseudoInt32Id.
    /// </summary>
    public EstimateAddonEntity() : 
      this(new EstimateAddonValues(), EntityState.AddPending)
    {
      Id = NextPseudoInt32Id;
    }

    internal EstimateAddonEntity(EstimateAddonValues values, EntityState entityState) : 
      base(entityState)
    {
      CurrentValues = values;
    }

    /// <summary>
    /// Connection info.
    /// </summary>
    public new EstimateConnectionInfo ConnectionInfo
    {
      get
      {
        return (EstimateConnectionInfo)base.ConnectionInfo;
      }
      internal set
      {
        base.ConnectionInfo = value;
      }
    }

    internal override EntityDBTypes EntityDBTypes
    {
      get
      {
        return EntityDBTypes.Estimate;
      }
    }

    internal new EstimateAddonValues CurrentValues
    {
      get
      {
        return (EstimateAddonValues)base.CurrentValues;
      }
      set
      {
        base.CurrentValues = value;
      }
    }

    internal new EstimateAddonValues OriginalValues
    {
      get
      {
        return (EstimateAddonValues)base.OriginalValues;
      }
      set
      {
        base.OriginalValues = value;
      }
    }

    internal override bool AreCurrentValuesEqualToOriginalValues 
    { 
      get 
      {
        // With no snapshot there is nothing to differ from, so the entity counts as unchanged.
        if (AreOriginalValuesNull)
        {
          return true;
        }
        // Runs before comparing so the comparison sees whatever this writes into CurrentValues.
        SerializeToCurrentValues();
        return CurrentValues.ValuesEqual(OriginalValues);
      } 
    }

    public bool Equals(EstimateAddonEntity other)
    {
      if (other == null) 
      { 
        return false; 
      }
      // An Id of zero or less never matches another instance, so such entities equal only
      // themselves by reference.
      if (this == other) 
      { 
        return true; 
      }

      // We only consider id and connection info for object equality.

      return 
        IsCompatibleConnectionInfo(other.ConnectionInfo) && 
        Id == other.Id && 
        Id > 0;
    }

    public override bool Equals(object obj)
    {
      EstimateAddonEntity other = obj as EstimateAddonEntity;
      return other != null && Equals(other);
    }

    /// <summary>
    /// Hashes Id only, which agrees with Equals since equal entities share an Id.
    /// </summary>
    public override int GetHashCode()
    {
      return this.ComputeHashCode(Id);
    }

    internal override void CopyCurrentValuesToOriginalValues()
    {
      OriginalValues = CurrentValues.ShallowCopy();
    }
  }
}
