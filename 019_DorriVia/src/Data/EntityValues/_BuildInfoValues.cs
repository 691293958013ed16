namespace DorriVia.Data.EntityValues
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;

    /// <summary>
    /// Auto-generated class that contains various table related information and metadata and provides data reader
    /// extraction and parameter creation.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class _BuildInfoValues
    {
        /// <summary>
        /// The name of the table.
        /// </summary>
        internal const string TableName = "_BuildInfo";

        /// <summary>
        /// The maximum allowed length of the FullPathPvMigration string.
        /// </summary>
        internal const int MaximumFullPathPvMigrationLength = 260;

        /// <summary>
        /// The maximum allowed length of the LastUser string.
        /// </summary>
        internal const int MaximumLastUserLength = 128;

        /// <summary>
        /// The maximum allowed length of the LastOpenedBy string.
        /// </summary>
        internal const int MaximumLastOpenedByLength = 128;

        /// <summary>
        /// The maximum allowed length of the LastClosedBy string.
        /// </summary>
        internal const int MaximumLastClosedByLength = 128;

        /// <summary>
        /// The maximum allowed length of the CreatedBy string.
        /// </summary>
        internal const int MaximumCreatedByLength = 128;

        /// <summary>
        /// The Id column name.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The GlobalDataSourceId column name.
        /// </summary>
        internal const string GlobalDataSourceIdColumnName = "GlobalDataSourceId";

        /// <summary>
        /// The BuildDate column name.
        /// </summary>
        internal const string BuildDateColumnName = "BuildDate";

        /// <summary>
        /// The FullPathPvMigration column name.
        /// </summary>
        internal const string FullPathPvMigrationColumnName = "FullPathPvMigration";

        /// <summary>
        /// The LastModifiedDate column name.
        /// </summary>
        internal const string LastModifiedDateColumnName = "LastModifiedDate";

        /// <summary>
        /// The LastUser column name.
        /// </summary>
        internal const string LastUserColumnName = "LastUser";

        /// <summary>
        /// The DatabaseInitialized column name.
        /// </summary>
        internal const string DatabaseInitializedColumnName = "DatabaseInitialized";

        /// <summary>
        /// The Invalid column name.
        /// </summary>
        internal const string InvalidColumnName = "Invalid";

        /// <summary>
        /// The ReasonInvalid column name.
        /// </summary>
        internal const string ReasonInvalidColumnName = "ReasonInvalid";

        /// <summary>
        /// The EstimateId column name.
        /// </summary>
        internal const string EstimateIdColumnName = "EstimateId";

        /// <summary>
        /// The LastOpenedDate column name.
        /// </summary>
        internal const string LastOpenedDateColumnName = "LastOpenedDate";

        /// <summary>
        /// The LastOpenedBy column name.
        /// </summary>
        internal const string LastOpenedByColumnName = "LastOpenedBy";

        /// <summary>
        /// The LastClosedDate column name.
        /// </summary>
        internal const string LastClosedDateColumnName = "LastClosedDate";

        /// <summary>
        /// The LastClosedBy column name.
        /// </summary>
        internal const string LastClosedByColumnName = "LastClosedBy";

        /// <summary>
        /// The CreatedBy column name.
        /// </summary>
        internal const string CreatedByColumnName = "CreatedBy";

        /// <summary>
        /// Initializes a new instance of the <see cref="_BuildInfoValues"/> class and retrieves values,
        /// one-by-one, from the passed IDataRecord reader that is based on the current column ordinals.
        /// </summary>
        /// <param name="reader">The IDataRecord to retrieve the values from.</param>
        internal static _BuildInfoValues EstimateDBRead(IDataRecord reader)
        {
            var entityValues = new _BuildInfoValues();
            entityValues.Id = reader.GetInt32(0);
            entityValues.GlobalDataSourceId = reader.GetGuid(1);
            if (!reader.IsDBNull(2))
            {
                entityValues.BuildDate = reader.GetDateTime(2);
            }

            entityValues.FullPathPvMigration = reader.GetString(3).TrimEnd();
            if (!reader.IsDBNull(4))
            {
                entityValues.LastModifiedDate = reader.GetDateTime(4);
            }

            entityValues.LastUser = reader.GetString(5).TrimEnd();
            entityValues.DatabaseInitialized = reader.GetBoolean(6);
            entityValues.Invalid = reader.GetBoolean(7);
            entityValues.ReasonInvalid = reader.GetInt32(8);
            if (!reader.IsDBNull(9))
            {
                entityValues.LastOpenedDate = reader.GetDateTime(9);
            }

            entityValues.LastOpenedBy = reader.GetString(10).TrimEnd();
            if (!reader.IsDBNull(11))
            {
                entityValues.LastClosedDate = reader.GetDateTime(11);
            }

            entityValues.LastClosedBy = reader.GetString(12).TrimEnd();
            entityValues.CreatedBy = reader.GetString(13).TrimEnd();

            return entityValues;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="_BuildInfoValues"/> class and retrieves values,
        /// one-by-one, from the passed IDataRecord reader that is based on the current column ordinals.
        /// </summary>
        /// <param name="reader">The IDataRecord to retrieve the values from.</param>
        internal static _BuildInfoValues StandardDBRead(IDataRecord reader)
        {
            var entityValues = new _BuildInfoValues();
            entityValues.Id = reader.GetInt32(0);
            entityValues.GlobalDataSourceId = reader.GetGuid(1);
            if (!reader.IsDBNull(2))
            {
                entityValues.BuildDate = reader.GetDateTime(2);
            }

            entityValues.FullPathPvMigration = reader.GetString(3).TrimEnd();
            if (!reader.IsDBNull(4))
            {
                entityValues.LastModifiedDate = reader.GetDateTime(4);
            }

            entityValues.LastUser = reader.GetString(5).TrimEnd();
            entityValues.DatabaseInitialized = reader.GetBoolean(6);
            entityValues.Invalid = reader.GetBoolean(7);
            entityValues.ReasonInvalid = reader.GetInt32(8);
            if (!reader.IsDBNull(9))
            {
                entityValues.LastOpenedDate = reader.GetDateTime(9);
            }

            entityValues.LastOpenedBy = reader.GetString(10).TrimEnd();
            if (!reader.IsDBNull(11))
            {
                entityValues.LastClosedDate = reader.GetDateTime(11);
            }

            entityValues.LastClosedBy = reader.GetString(12).TrimEnd();
            entityValues.CreatedBy = reader.GetString(13).TrimEnd();

            return entityValues;
        }

        /// <summary>
        /// Gets the populated list of parameters that is based on the current values from the entity instance
        /// for the Estimate instance.
        /// </summary>
        /// <param name="isInsert">a value indicating whether or not the query execution context is insertion or update.</param>
        /// <returns>The parameter collection.</returns>
        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(16);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(GlobalDataSourceIdColumnName, this.GlobalDataSourceId));
            parameters.Add(ParameterHelper.CreateNullableParameter(BuildDateColumnName, this.BuildDate));
            parameters.Add(ParameterHelper.CreateParameter(FullPathPvMigrationColumnName, this.FullPathPvMigration, MaximumFullPathPvMigrationLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastModifiedDateColumnName, this.LastModifiedDate));
            parameters.Add(ParameterHelper.CreateParameter(LastUserColumnName, this.LastUser, MaximumLastUserLength));
            parameters.Add(ParameterHelper.CreateParameter(DatabaseInitializedColumnName, this.DatabaseInitialized));
            parameters.Add(ParameterHelper.CreateParameter(InvalidColumnName, this.Invalid));
            parameters.Add(ParameterHelper.CreateParameter(ReasonInvalidColumnName, this.ReasonInvalid));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastOpenedDateColumnName, this.LastOpenedDate));
            parameters.Add(ParameterHelper.CreateParameter(LastOpenedByColumnName, this.LastOpenedBy, MaximumLastOpenedByLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastClosedDateColumnName, this.LastClosedDate));
            parameters.Add(ParameterHelper.CreateParameter(LastClosedByColumnName, this.LastClosedBy, MaximumLastClosedByLength));
            parameters.Add(ParameterHelper.CreateParameter(CreatedByColumnName, this.CreatedBy, MaximumCreatedByLength));

            return parameters;
        }

        /// <summary>
        /// Gets the populated list of parameters that is based on the current values from the entity instance
        /// for the Standard instance.
        /// </summary>
        /// <param name="isInsert">a value indicating whether or not the query execution context is insertion or update.</param>
        /// <returns>The parameter collection.</returns>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(16);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(GlobalDataSourceIdColumnName, this.GlobalDataSourceId));
            parameters.Add(ParameterHelper.CreateNullableParameter(BuildDateColumnName, this.BuildDate));
            parameters.Add(ParameterHelper.CreateParameter(FullPathPvMigrationColumnName, this.FullPathPvMigration, MaximumFullPathPvMigrationLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastModifiedDateColumnName, this.LastModifiedDate));
            parameters.Add(ParameterHelper.CreateParameter(LastUserColumnName, this.LastUser, MaximumLastUserLength));
            parameters.Add(ParameterHelper.CreateParameter(DatabaseInitializedColumnName, this.DatabaseInitialized));
            parameters.Add(ParameterHelper.CreateParameter(InvalidColumnName, this.Invalid));
            parameters.Add(ParameterHelper.CreateParameter(ReasonInvalidColumnName, this.ReasonInvalid));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastOpenedDateColumnName, this.LastOpenedDate));
            parameters.Add(ParameterHelper.CreateParameter(LastOpenedByColumnName, this.LastOpenedBy, MaximumLastOpenedByLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastClosedDateColumnName, this.LastClosedDate));
            parameters.Add(ParameterHelper.CreateParameter(LastClosedByColumnName, this.LastClosedBy, MaximumLastClosedByLength));
            parameters.Add(ParameterHelper.CreateParameter(CreatedByColumnName, this.CreatedBy, MaximumCreatedByLength));

            return parameters;
        }

        /// <summary>
        /// Gets a shallow copy of the values.
        /// </summary>
        /// <returns>The shallow copied set of entity values.</returns>
        internal _BuildInfoValues ShallowCopy()
        {
            return (_BuildInfoValues)this.MemberwiseClone();
        }

        /// <summary>
        /// Gets a value that indicates whether the current instance and the parameter object are equal.
        /// </summary>
        /// <param name="other">Another entity values object to compare with this instance for equality.</param>
        /// <returns>true if the objects are equal; otherwise, false.</returns>
        internal bool ValuesEqual(_BuildInfoValues other)
        {
            return this == other || other != null && 
                this.Id == other.Id && 
                this.GlobalDataSourceId == other.GlobalDataSourceId && 
                this.BuildDate == other.BuildDate && 
                this.FullPathPvMigration == other.FullPathPvMigration && 
                this.LastModifiedDate == other.LastModifiedDate && 
                this.LastUser == other.LastUser && 
                this.DatabaseInitialized == other.DatabaseInitialized && 
                this.Invalid == other.Invalid && 
                this.ReasonInvalid == other.ReasonInvalid && 
                this.LastOpenedDate == other.LastOpenedDate && 
                this.LastOpenedBy == other.LastOpenedBy && 
                this.LastClosedDate == other.LastClosedDate && 
                this.LastClosedBy == other.LastClosedBy && 
                this.CreatedBy == other.CreatedBy;
        }

        /// <summary>
        /// The Id value.
        /// </summary>
        internal int Id;

        /// <summary>
        /// The GlobalDataSourceId value.
        /// </summary>
        internal System.Guid GlobalDataSourceId;

        /// <summary>
        /// The BuildDate value.
        /// </summary>
        internal DateTime BuildDate;

        /// <summary>
        /// The FullPathPvMigration value.
        /// </summary>
        internal string FullPathPvMigration = string.Empty;

        /// <summary>
        /// The LastModifiedDate value.
        /// </summary>
        internal DateTime LastModifiedDate;

        /// <summary>
        /// The LastUser value.
        /// </summary>
        internal string LastUser = string.Empty;

        /// <summary>
        /// The DatabaseInitialized value.
        /// </summary>
        internal bool DatabaseInitialized;

        /// <summary>
        /// The Invalid value.
        /// </summary>
        internal bool Invalid;

        /// <summary>
        /// The ReasonInvalid value.
        /// </summary>
        internal int ReasonInvalid;

        /// <summary>
        /// The LastOpenedDate value.
        /// </summary>
        internal DateTime LastOpenedDate;

        /// <summary>
        /// The LastOpenedBy value.
        /// </summary>
        internal string LastOpenedBy = string.Empty;

        /// <summary>
        /// The LastClosedDate value.
        /// </summary>
        internal DateTime LastClosedDate;

        /// <summary>
        /// The LastClosedBy value.
        /// </summary>
        internal string LastClosedBy = string.Empty;

        /// <summary>
        /// The CreatedBy value.
        /// </summary>
        internal string CreatedBy = string.Empty;
    }
}
