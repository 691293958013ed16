namespace DorriVia.Data.EntityValues
{
    #region << Using >>

    #endregion << Using >>

    /// <remarks>
    /// Estimate values for the Estimate database.
    /// </remarks>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class EstimateValues
    {
        #region << Constants >>

        internal const string TableName = "Estimate";

        /// <remarks>
        /// Maximum length of the Name column
        /// </remarks>
        internal const int MaximumNameLength = 100;

        /// <remarks>
        /// Maximum length of the LastLockedBy column
        /// </remarks>
        internal const int MaximumLastLockedByLength = 255;

        /// <remarks>
        /// Maximum length of the LastLockedMachineName column
        /// </remarks>
        internal const int MaximumLastLockedMachineNameLength = 255;

        /// <remarks>
        /// Maximum length of the NameWhenSoftDeleted column
        /// </remarks>
        internal const int MaximumNameWhenSoftDeletedLength = 100;

        /// <remarks>
        /// Maximum length of the SoftDeletedBy column
        /// </remarks>
        internal const int MaximumSoftDeletedByLength = 128;

        #endregion << Constants >>

        #region << Members and Properties >>

        /// <remarks>
        /// NVARCHAR(100) NOT NULL DEFAULT ('')
        /// </remarks>
        internal string Name = string.Empty; //Name
        /// <summary>
        /// EstimateId has a column name but no field. EstimateDBRead starts at Name, so an instance
        /// does not carry its own id.
        /// </summary>
        internal const string EstimateIdColumnName = @"EstimateId";
        internal const string NameColumnName = @"Name";
        internal const string LockStateColumnName = @"LockState";
        internal const string LastLockedByColumnName = @"LastLockedBy";
        internal const string LastLockedAtColumnName = @"LastLockedAt";
        internal const string LastLockedMachineNameColumnName = @"LastLockedMachineName";
        internal const string NextItemSequenceNumberColumnName = @"NextItemSequenceNumber";
        internal const string SessionLockIdColumnName = @"SessionLockId";
        internal const string HideFromUserColumnName = @"HideFromUser";
        internal const string UtcDateCreatedColumnName = @"UtcDateCreated";
        internal const string BranchIdColumnName = @"BranchId";
        internal const string IsReadOnlyColumnName = @"IsReadOnly";
        internal const string NameWhenSoftDeletedColumnName = @"NameWhenSoftDeleted";
        internal const string SoftDeletedByColumnName = @"SoftDeletedBy";
        internal const string UtcDateTimeSoftDeletedColumnName = @"UtcDateTimeSoftDeleted";
        internal const string BranchPathWhenBranchDeletedColumnName = @"BranchPathWhenBranchDeleted";
        /// <remarks>
        /// TINYINT NOT NULL DEFAULT ((0))
        /// </remarks>
        internal byte LockState; //LockState

        /// <remarks>
        /// NVARCHAR(255) NOT NULL DEFAULT ('')
        /// </remarks>
        internal string LastLockedBy = string.Empty; //LastLockedBy

        /// <remarks>
        /// DATETIME NULL
        /// </remarks>
        internal System.DateTime LastLockedAt; //LastLockedAt

        /// <remarks>
        /// NVARCHAR(255) NOT NULL DEFAULT ('')
        /// </remarks>
        internal string LastLockedMachineName = string.Empty; //LastLockedMachineName

        /// <remarks>
        /// INT NOT NULL DEFAULT ((1))
        /// </remarks>
        internal int NextItemSequenceNumber = 1; //NextItemSequenceNumber

        /// <remarks>
        /// UNIQUEIDENTIFIER NULL
        /// </remarks>
        internal System.Guid SessionLockId; //SessionLockId

        /// <remarks>
        /// BIT NOT NULL DEFAULT ((0))
        /// </remarks>
        internal bool HideFromUser; //HideFromUser

        /// <remarks>
        /// DATETIME NOT NULL
        /// </remarks>
        internal System.DateTime UtcDateCreated; //UtcDateCreated

        /// <remarks>
        /// UNIQUEIDENTIFIER NULL
        /// </remarks>
        internal System.Guid BranchId; //BranchId

        /// <remarks>
        /// BIT NOT NULL DEFAULT ((0))
        /// </remarks>
        internal bool IsReadOnly; //IsReadOnly

        /// <remarks>
        /// NVARCHAR(100) NOT NULL DEFAULT ('')
        /// </remarks>
        internal string NameWhenSoftDeleted = string.Empty; //NameWhenSoftDeleted

        /// <remarks>
        /// NVARCHAR(128) NOT NULL DEFAULT ('')
        /// </remarks>
        internal string SoftDeletedBy = string.Empty; //SoftDeletedBy

        /// <remarks>
        /// DATETIME NULL
        /// </remarks>
        internal System.DateTime UtcDateTimeSoftDeleted; //UtcDateTimeSoftDeleted

        /// <remarks>
        /// NVARCHAR(MAX) NOT NULL DEFAULT ('')
        /// </remarks>
        internal string BranchPathWhenBranchDeleted = string.Empty; //BranchPathWhenBranchDeleted

        #endregion << Members and Properties >>

        #region << Private Constructors >>

        #endregion << Private Constructors >>

        #region << Estimate Database Methods >>

        /// <summary>
        /// Read the data from the data reader and insert it into the Values instance members
        /// </summary>
        /// <param name="reader">Data Reader to read</param>
        /// <returns>Valid EstimateValues instance</returns>
        internal static EstimateValues EstimateDBRead(System.Data.IDataRecord reader)
        {
            // Ordinals follow the query's column order, Name at 0 through
            // BranchPathWhenBranchDeleted at 14. LastLockedAt, SessionLockId, BranchId and
            // UtcDateTimeSoftDeleted keep their defaults on NULL, so a NULL date reads as
            // DateTime.MinValue. Strings lose trailing padding.
            var values = new EstimateValues();
            values.Name = reader.GetString(0).TrimEnd();
            // The column is TINYINT, which the reader returns as a byte, hence GetByte.
            values.LockState = reader.GetByte(1);
            values.LastLockedBy = reader.GetString(2).TrimEnd();
            if (!reader.IsDBNull(3))
            {
                values.LastLockedAt = reader.GetDateTime(3);
            }
            values.LastLockedMachineName = reader.GetString(4).TrimEnd();
            values.NextItemSequenceNumber = reader.GetInt32(5);
            if (!reader.IsDBNull(6))
            {
                values.SessionLockId = reader.GetGuid(6);
            }
            values.HideFromUser = reader.GetBoolean(7);
            values.UtcDateCreated = reader.GetDateTime(8);
            if (!reader.IsDBNull(9))
            {
                values.BranchId = reader.GetGuid(9);
            }
            values.IsReadOnly = reader.GetBoolean(10);
            values.NameWhenSoftDeleted = reader.GetString(11).TrimEnd();
            values.SoftDeletedBy = reader.GetString(12).TrimEnd();
            if (!reader.IsDBNull(13))
            {
                values.UtcDateTimeSoftDeleted = reader.GetDateTime(13);
            }
            values.BranchPathWhenBranchDeleted = reader.GetString(14).TrimEnd();
            return values;
        } //EstimateDBRead

        /// <summary>
        /// Create a list of parameter instances with values populated from the current class instance.
        /// </summary>
        /// <param name="isInsert">True if the parameters are for an Insert. False if they are for an Update.</param>
        /// <returns>A valid list of EntityParameter instances.</returns>
        internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            // An UtcDateCreated that was never set (DateTime.MinValue) becomes DateTime.UtcNow, the
            // current UTC time. This writes back to the instance, so a copy taken earlier will
            // no longer be ValuesEqual.
            this.UtcDateCreated = this.UtcDateCreated == System.DateTime.MinValue ? System.DateTime.UtcNow : this.UtcDateCreated;
            // String sizes follow the Maximum...Length constants: 100 for Name and
            // NameWhenSoftDeleted, 255 for the two lock strings, 128 for SoftDeletedBy, and -1 for
            // the NVARCHAR(MAX) column. The four nullable columns go through
            // CreateNullableParameter.
            return new System.Collections.Generic.List<System.Data.Common.DbParameter>(17)
            {
                ParameterHelper.CreateParameter(NameColumnName, this.Name, 100),
                ParameterHelper.CreateParameter(LockStateColumnName, this.LockState),
                ParameterHelper.CreateParameter(LastLockedByColumnName, this.LastLockedBy, 255),
                ParameterHelper.CreateNullableParameter(LastLockedAtColumnName, this.LastLockedAt),
                ParameterHelper.CreateParameter(LastLockedMachineNameColumnName, this.LastLockedMachineName, 255),
                ParameterHelper.CreateParameter(NextItemSequenceNumberColumnName, this.NextItemSequenceNumber),
                ParameterHelper.CreateNullableParameter(SessionLockIdColumnName, this.SessionLockId),
                ParameterHelper.CreateParameter(HideFromUserColumnName, this.HideFromUser),
                ParameterHelper.CreateParameter(UtcDateCreatedColumnName, this.UtcDateCreated),
                ParameterHelper.CreateNullableParameter(BranchIdColumnName, this.BranchId),
                ParameterHelper.CreateParameter(IsReadOnlyColumnName, this.IsReadOnly),
                ParameterHelper.CreateParameter(NameWhenSoftDeletedColumnName, this.NameWhenSoftDeleted, 100),
                ParameterHelper.CreateParameter(SoftDeletedByColumnName, this.SoftDeletedBy, MaximumSoftDeletedByLength),
                ParameterHelper.CreateNullableParameter(UtcDateTimeSoftDeletedColumnName, this.UtcDateTimeSoftDeleted),
                ParameterHelper.CreateParameter(BranchPathWhenBranchDeletedColumnName, this.BranchPathWhenBranchDeleted, -1),
            };
        } //EstimateDBCreateInsertUpdateParameters

        /// <summary>
        /// Return a shallow copy of this instance
        /// </summary>
        /// <returns>A shallow copy instance of this instance's values.</returns>
        internal EstimateValues ShallowCopy()
        {
            // Every field here is a value type or a string, so the copy shares no state that can
            // change under it.
            return (EstimateValues)this.MemberwiseClone();
        } //ShallowCopy

        #endregion << Estimate Database Methods >>
        /// <summary>
        /// EstimateId is not part of the comparison because this class holds no id. A nullable
        /// field read as NULL equals one never set, since both hold the default. DateTime ==
        /// ignores Kind.
        /// </summary>
        internal bool ValuesEqual(EstimateValues other)
        {
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            return other != null &&
                this.Name == other.Name &&
                this.LockState == other.LockState &&
                this.LastLockedBy == other.LastLockedBy &&
                this.LastLockedAt == other.LastLockedAt && //LastLockedAt
                this.LastLockedMachineName == other.LastLockedMachineName &&
                this.NextItemSequenceNumber == other.NextItemSequenceNumber &&
                this.SessionLockId == other.SessionLockId && //SessionLockId
                this.HideFromUser == other.HideFromUser &&
                this.UtcDateCreated == other.UtcDateCreated &&
                this.BranchId == other.BranchId && //BranchId
                this.IsReadOnly == other.IsReadOnly &&
                this.NameWhenSoftDeleted == other.NameWhenSoftDeleted &&
                this.SoftDeletedBy == other.SoftDeletedBy &&
                this.UtcDateTimeSoftDeleted == other.UtcDateTimeSoftDeleted && //UtcDateTimeSoftDeleted
                this.BranchPathWhenBranchDeleted == other.BranchPathWhenBranchDeleted
            ;
        } //EstimateValuesEqual
    } //class EstimateValues
}
