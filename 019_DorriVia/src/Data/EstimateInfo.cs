using DorriVia.Data.EntityValues;
using DorriVia.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DorriVia.Data;


namespace DorriVia.Data
{
    #region using statementsusing System;
    using System.Collections.Generic;
    using System.Data;
    using DorriVia.Data.EntityValues;
    using DorriVia.Resources;


    #endregion

    /// <summary>
    /// Contains past information for connecting to an Estimate.
    /// </summary>
    /// <remarks>
    /// Use this class to find out details about an Estimate without 
    /// connecting to it e.g. is it locked? What machine was it last
    /// locked from.
    /// </remarks>
    public sealed class EstimateInfo
    {
        #region Member Variables

        private BranchEntity branch;
        /// <summary>
        /// Starts empty and the setter turns null into empty, so LoginName never returns null.
        /// </summary>
        private string loginName = string.Empty;

        #endregion
        #region Constructors(s)

        internal EstimateInfo(EstimateValues values)
        {
            // The values are held by reference. Most properties read straight through to them, so
            // later changes to the same values object show here.
            this.CurrentValues = values;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets the connection info that will allow the connection to happen.
        /// </summary>
        public EstimateConnectionInfo ConnectionInfo { get; internal set; }
          
        /// <summary>
        /// Gets the name of the estimate.
        /// </summary>
        public String Name { get { return this.CurrentValues.Name; } }

        /// <summary>
        /// Gets the lock state of the estimate.
        /// </summary>
        public EstimateLockState LockState { get { return (EstimateLockState)this.CurrentValues.LockState; } }

        /// <summary>
        /// Gets who the estimate was last locked by.
        /// </summary>
        public String LastLockedBy { get { return this.CurrentValues.LastLockedBy; } }

        /// <summary>
        /// Gets the date and time the Estimate was last locked. This will 
        /// not be null if it the item is NotLocked (i.e. it returns the date
        /// and time of the last lock/unlock regardless).
        /// </summary>
        public DateTime? LastLockedAt
        {
            get
            {
                // A stored DateTime.MinValue means no lock time was recorded, so it is reported as
                // null rather than as year 1.
                if (this.CurrentValues.LastLockedAt == DateTime.MinValue) return null;
                return this.CurrentValues.LastLockedAt;
            }
        }

        /// <summary>
        /// Gets the machine the Estimate was last locked from. This will 
        /// not be null if it the item is NotLocked (i.e. it returns the date
        /// and time of the last lock/unlock regardless).
        /// </summary>
        public String LastLockedMachine { get { return this.CurrentValues.LastLockedMachineName; } }

        /// <summary>
        /// Gets the visibility state for the estimate. This corresponds to the 
        /// check-box for the item that appears in the Open Estimate view when 
        /// "Show all Estimates" is checked, and the "Admin" column on 
        /// the main Grid on the Open Estimate view.
        /// </summary>
        public EstimateVisibility Visibility
        {
            // HideFromUser is the only input. True maps to NotVisible and false to Visible.
            get { return (this.CurrentValues.HideFromUser ? EstimateVisibility.NotVisible : EstimateVisibility.Visible); }
        }

        /// <summary>
        /// Gets the UTC date and time that the estimate was originally created.
        /// </summary>
        public DateTime? UtcCreatedOn
        {
            get
            {
                // DateTime.MinValue stands for a creation date that was never stored and is
                // surfaced as null. GetIsRecycleBinEstimate reads the raw field instead, where
                // MinValue counts as very old.
                if (this.CurrentValues.UtcDateCreated == DateTime.MinValue) return null;
                return this.CurrentValues.UtcDateCreated;
            }
        }

        /// <summary>
        /// States whether an Estimate is marked as Invalid. This corresponds to
        /// the red X symbol used on the import dialog and the Open Estimate view.
        /// </summary>
        public Boolean Invalid { get; internal set; }
        
        /// <summary>
        /// Gets the reason that the Estimate has been marked invalid i.e. why it is not 
        /// being shown in the Open Estimate view or why it cannot be imported.
        /// </summary>
        /// <remarks>
        /// Check the <see cref="EstimateInfo.Invalid"/> property first. If the Estimate is not
        /// invalid the value returned any of these properties is undefined.
        /// </remarks>
        public DataReasonInvalid ReasonInvalid { get; internal set; }

        /// <summary>
        /// Gets the unique id of the session that locked the Estimate.
        /// </summary>
        public Guid SessionLockId { get { return this.CurrentValues.SessionLockId; } }

        /// <summary>
        /// Gets if the login used to test this Estimate had Viewing permissions on the Estimate or not.
        /// </summary>
        public Boolean ViewAllowed { get; internal set; }

        /// <summary>
        /// Gets if the login used to test this Estimate had Editing (and hence Viewing) permissions 
        /// on the Estimate or not.
        /// </summary>
        public Boolean EditAllowed { get; internal set; }

        /// <summary>
        /// Gets the Login Name that was used for the test or locking the Estimate. It is case sensitive.
        /// </summary>
        public String LoginName { get { return this.loginName; } internal set { this.loginName = value ?? string.Empty; } }

        /// <summary>
        /// Flags whether the estimate has been temporarily locked for a backup, sync, etc.
        /// </summary>
        /// <remarks>
        /// Although this is technically a lock state type, it cannot be checked into or out of any
        /// routine so it should be checked first to see why a service cannot obtain a lock.
        /// </remarks>
        public bool IsLockedTemporarily { get; internal set; }

        /// <summary>
        ///  Gets if the Estimate is Read Only, i.e. if a file attribute plus a record in Estimate
        ///  table has been detected at some point forcing it read only.
        /// </summary>
        public bool IsReadOnly { get { return this.CurrentValues.IsReadOnly; } }

        /// <summary>
        /// Gets if the Estimate has a reason that allows it to be restored to readable/usable state.
        /// Only the Restore method is usable if this is true.
        /// </summary>
        public bool CanBeRestored { get { return ReasonInvalid == DataReasonInvalid.SoftDelete && EditAllowed && !IsReadOnly; } }

        /// <summary>
        /// Gets the branch that this estimate exists in.
        /// </summary>
        public BranchEntity Branch
        {
            get
            {
                // The branch is read lazily on first access, and only when connection info exists,
                // nothing is loaded yet and a non-empty BranchId is stored.
                if (IsBranchReadPending)
                {
                    using (var factory = this.ConnectionInfo.CreateServiceStrategyFactory())
                    {
                        BranchEntity branch;
                        factory.CreateBranchServiceStrategy(this.ConnectionInfo.DBConnectionInfo)
                               .ReadBranches()
                               .TryGetValue(BranchId, out branch);
                        // Assigning through the property rather than the field also updates
                        // BranchId from the loaded entity.
                        this.Branch = branch;
                    }
                }

                return this.branch;
            }
            internal set
            {
                // The id and the entity are set together so IsBranchReadPending and BranchId stay
                // consistent.
                this.BranchId = BranchEntity.GetKey(value);
                this.branch = value;
            }
        }

        /// <summary>
        /// Gets if the Estimate has not yet read the branch database entity from the Estimate DB.
        /// Note: if estimate was not loaded from connection info it will always return false.
        /// </summary>
        public bool IsBranchReadPending { get { return this.ConnectionInfo != null && this.branch == null && this.BranchId != Guid.Empty; } }

        internal Guid BranchId
        {
            // Once a branch entity is held, its key is written back into CurrentValues, so the
            // stored id follows the entity rather than an earlier value.
            get { if(this.branch != null) { this.CurrentValues.BranchId = BranchEntity.GetKey(this.branch); } return this.CurrentValues.BranchId;}
            set { this.CurrentValues.BranchId = value; }
        }

        /// <summary>
        /// Gets the desired lock state that failed during the check in/out of an Estimate.
        /// </summary>
        internal EstimateLockState? FailedDesiredLockState {get;set;}

        /// <summary>
        /// Only set in the constructor and replaced in ShallowCopy.
        /// </summary>
        internal EstimateValues CurrentValues { get; private set; }
        #endregion
        #region Public Methods

        /// <summary>
        /// Returns whether the estimate info appears to be one that
        /// is in the recycle bin, or should show that red X when
        /// shown in the Open Estimate view. This API will look for
        /// the "UtcDateCreated" field as a clue i.e. it will determine
        /// if the estimate has not had its actual create date.
        /// </summary>
        /// <remarks> This defaults to look for differences of time more than 2 hours, which is reasonable
        /// that the estimate was created at least 2 hours before somebody obtained a reference to it. </remarks>
        public Boolean GetIsRecycleBinEstimate()
        {
            // Two hours is the gap assumed between creating an estimate and someone obtaining a
            // reference to it.
            return this.GetIsRecycleBinEstimate(TimeSpan.FromHours(2)); // Arbitrary, but large enough
        }

        /// <summary>
        /// Returns whether the estimate info appears to be one that
        /// is in the recycle bin, or should show that red X when
        /// shown in the Open Estimate view. This API will look for
        /// the "UtcDateCreated" field as a clue i.e. it will determine
        /// if the estimate has not had its actual create date.
        /// </summary>
        /// <remarks> If <paramref name="deltaBetweenCreatedAndNow"/> is greater behaviour is as if <see cref="GetIsRecycleBinEstimate()"/> is called. </remarks>
        public Boolean GetIsRecycleBinEstimate(TimeSpan deltaBetweenCreatedAndNow)
        {
            // The checks run in order. A temporary lock wins over everything. A valid estimate
            // reports only its read-only flag. Deletion reasons short-circuit before the
            // creation-date test.
            if (this.IsLockedTemporarily) return false;
            if (!this.Invalid) return this.IsReadOnly; // For a normal estimate, return if IsReadonly
            if (this.ReasonInvalid == DataReasonInvalid.SoftDelete ||
                this.ReasonInvalid == DataReasonInvalid.PermanentDelete) return true;

            // Reached only for an invalid estimate that is neither soft- nor permanently deleted.
            // It counts as a recycle-bin item when its creation time lies further back than the
            // delta. With the 2 hour default, an estimate created 3 hours ago returns true and one
            // created 30 minutes ago returns false. A MinValue creation date always gives true.
            return (DateTime.UtcNow - this.CurrentValues.UtcDateCreated) > deltaBetweenCreatedAndNow;
        }

        /// <summary>
        /// Called to check whether an <see cref="Unlock"/> will succeed
        /// without actually performing the unlock. This will connect to 
        /// the target database if it is already locked, as it will see
        /// whether the connection details indicate that the matching user
        /// <i>and machine</i> names match that currently locking it.
        /// </summary>
        /// <param name="connectionInfo">The connection info to use to read the item.</param>
        /// <returns>True if an <see cref="Unlock"/> will succeed.</returns>
        /// <remarks>
        /// You should call <see cref="EstimateInfo.LoginName"/> to obtain the 
        /// login name to pass in the connection info first (also check password
        /// and counter operator menu) if securing estimates.
        /// </remarks>
        public Boolean CanUnlock(EstimateConnectionInfo connectionInfo)
        {
            // First check if not locked and quick cheap errors
            if (null == connectionInfo) return false;
            // Cheap checks come first. Every one must pass: a locked estimate, an equal
            // connection, the same lock session, and a login and machine matching the last lock.
            if (!connectionInfo.IsValid) return false;
            if (this.LockState == EstimateLockState.Unlocked) return false;
            if (!connectionInfo.Equals(this.ConnectionInfo)) return false;
            if (connectionInfo.SessionLockId != this.SessionLockId) return false;
            // Both name comparisons ignore case.
            if (String.Compare(this.LoginName, this.LastLockedBy, StringComparison.OrdinalIgnoreCase) != 0) return false;
            // Compares against the machine running this process, so an unlock is only reported
            // possible from the machine that took the lock.
            if (String.Compare(Environment.MachineName, this.LastLockedMachine, StringComparison.OrdinalIgnoreCase) != 0) return false;
            return true;
        }

        #endregion
        #region Private Methods

        internal String GetLockByMessage(EstimateConnectionInfo connectionInfo)
        {
            if (this.LockState == EstimateLockState.Unlocked) return Strings.EstimateNotLockedMsg;

            String who = (!String.IsNullOrEmpty(this.LastLockedBy)
                ? this.LastLockedBy
                : Strings.EstimateLockUserNameUnknown);

            // Uses the current culture, so the displayed time differs between user locales.
            String when = this.LastLockedAt.HasValue
                ? (this.LastLockedAt.Value.ToString(System.Globalization.CultureInfo.CurrentCulture))
                : Strings.EstimateLockDateUnknown;

            String machine = (!String.IsNullOrEmpty(this.LastLockedMachine)
                ? this.LastLockedMachine
                : Strings.EstimateLockMachineNameUnknown);

            String where = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

            // The same lock data gives different wording depending on whether the caller could
            // unlock it.
            String inThisWay = this.CanUnlock(connectionInfo)
                ? Strings.EstimateLockedByCurrentUserMsg
                : Strings.EstimateLockedByOtherUserMsg;

            // Format arguments are fixed as {0} location, {1} user, {2} time and {3} machine. The
            // resource strings must use these positions.
            return (String.Format(System.Globalization.CultureInfo.CurrentCulture, inThisWay, where, who, when, machine));
        }

        internal String GetDetailedMessage(EstimateConnectionInfo connectionInfo)
        {
            // A permission failure for the attempted lock overrides any lock message. View rights
            // are checked for LockedToPreventModification and edit rights for Locked.
            String estimateName = ConnectionInfoRenderer.BuildDisplayString(this.ConnectionInfo);

            // Override message on bad credentials
            if (this.FailedDesiredLockState == EstimateLockState.LockedToPreventModification 
                && !this.ViewAllowed)
                return String.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Strings.EstimateLockViewNotAllowedMsg,
                        estimateName, this.LoginName);
            else if (this.FailedDesiredLockState == EstimateLockState.Locked
                && !this.EditAllowed)
                return String.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Strings.EstimateLockEditNotAllowedMsg,
                        estimateName, this.LoginName);

            // Or give standard message box
            if (this.LockState != EstimateLockState.Unlocked)
                return this.GetLockByMessage(connectionInfo) + 
                        Environment.NewLine + Environment.NewLine + 
                        Strings.EstimateLockedStateMsg;

            // Reached when the estimate is not locked and no permission failure applies.
            return Strings.EstimateNotLockedMsg;
        }        

        /// <summary>
        /// Read the branch paths when soft deleted and returns them as a list, or empty list.
        /// </summary>
        /// <returns>Empty list or the branch paths when deleted list</returns>
        internal IList<string> GetBranchPathsWhenSoftDeleted()
        {
            // Paths are stored as one NUL-separated string, and empty entries are dropped. For
            // example "A\0B\0" gives ["A", "B"], and an empty string gives an empty list.
            var paths = this.CurrentValues.BranchPathWhenBranchDeleted.Split('\0');
            return paths.Any() ? (IList<string>)paths.Where(path => !String.IsNullOrEmpty(path)).ToList() : new string[0];
        }

        /// <summary>
        /// Returns a copy of this info that includes a shallow copy of the current values supplied.  This allows the EstimateInfo
        /// to be considered a DTO for an async method as we can maintain its current state and check it in after the async method returns.
        /// </summary>
        /// <remarks>
        /// Note that values are a shallow copy and members are not.
        /// </remarks>
        internal EstimateInfo ShallowCopy()
        {
            // MemberwiseClone shares every reference, including CurrentValues, ConnectionInfo and
            // the branch.
            EstimateInfo copy = (EstimateInfo)this.MemberwiseClone();
            // Only the values are replaced with their own copy, so changes on the copy's values do
            // not reach this instance. The other members stay shared.
            copy.CurrentValues = this.CurrentValues.ShallowCopy();
            return copy;
        }

        #endregion
    }
}
