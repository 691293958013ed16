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
    internal sealed class _ConstructValues
    {
        /// <summary>
        /// The name of the table.
        /// </summary>
        internal const string TableName = "_Construct";

        /// <summary>
        /// The maximum allowed length of the Developer string.
        /// </summary>
        internal const int MaximumDeveloperLength = 50;

        /// <summary>
        /// The maximum allowed length of the Description string.
        /// </summary>
        internal const int MaximumDescriptionLength = 260;

        /// <summary>
        /// The Id column name.
        /// </summary>
        internal const string IdColumnName = "Id";

        /// <summary>
        /// The PrimaryData column name.
        /// </summary>
        internal const string PrimaryDataColumnName = "PrimaryData";

        /// <summary>
        /// The SecondaryData column name.
        /// </summary>
        internal const string SecondaryDataColumnName = "SecondaryData";

        /// <summary>
        /// The VersionDate column name.
        /// </summary>
        internal const string VersionDateColumnName = "VersionDate";

        /// <summary>
        /// The LastModifiedDate column name.
        /// </summary>
        internal const string LastModifiedDateColumnName = "LastModifiedDate";

        /// <summary>
        /// The PervasiveGlobalDataSourceId column name.
        /// </summary>
        internal const string PervasiveGlobalDataSourceIdColumnName = "PervasiveGlobalDataSourceId";

        /// <summary>
        /// The Note column name.
        /// </summary>
        internal const string NoteColumnName = "Note";

        /// <summary>
        /// The Developer column name.
        /// </summary>
        internal const string DeveloperColumnName = "Developer";

        /// <summary>
        /// The Description column name.
        /// </summary>
        internal const string DescriptionColumnName = "Description";

        /// <summary>
        /// Initializes a new instance of the <see cref="_ConstructValues"/> class and retrieves values,
        /// one-by-one, from the passed IDataRecord reader that is based on the current column ordinals.
        /// </summary>
        /// <param name="reader">The IDataRecord to retrieve the values from.</param>
        internal static _ConstructValues StandardDBRead(IDataRecord reader)
        {
            var entityValues = new _ConstructValues();
            entityValues.Id = reader.GetInt32(0);
            entityValues.PrimaryData = reader.GetString(1);
            entityValues.SecondaryData = reader.GetString(2);
            if (!reader.IsDBNull(3))
            {
                entityValues.VersionDate = reader.GetDateTime(3);
            }

            if (!reader.IsDBNull(4))
            {
                entityValues.LastModifiedDate = reader.GetDateTime(4);
            }

            entityValues.PervasiveGlobalDataSourceId = reader.GetGuid(5);
            entityValues.Note = reader.GetString(6).TrimEnd();
            entityValues.Developer = reader.GetString(7).TrimEnd();
            entityValues.Description = reader.GetString(8).TrimEnd();

            return entityValues;
        }

        /// <summary>
        /// Gets the populated list of parameters that is based on the current values from the entity instance
        /// for the Standard instance.
        /// </summary>
        /// <param name="isInsert">a value indicating whether or not the query execution context is insertion or update.</param>
        /// <returns>The parameter collection.</returns>
        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            var parameters = new List<DbParameter>(11);
            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(IdColumnName, this.Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(PrimaryDataColumnName, this.PrimaryData, -1));
            parameters.Add(ParameterHelper.CreateParameter(SecondaryDataColumnName, this.SecondaryData, -1));
            parameters.Add(ParameterHelper.CreateNullableParameter(VersionDateColumnName, this.VersionDate));
            parameters.Add(ParameterHelper.CreateNullableParameter(LastModifiedDateColumnName, this.LastModifiedDate));
            parameters.Add(ParameterHelper.CreateParameter(PervasiveGlobalDataSourceIdColumnName, this.PervasiveGlobalDataSourceId));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, this.Note, -1));
            parameters.Add(ParameterHelper.CreateParameter(DeveloperColumnName, this.Developer, MaximumDeveloperLength));
            parameters.Add(ParameterHelper.CreateParameter(DescriptionColumnName, this.Description, MaximumDescriptionLength));

            return parameters;
        }

        /// <summary>
        /// Gets a shallow copy of the values.
        /// </summary>
        /// <returns>The shallow copied set of entity values.</returns>
        internal _ConstructValues ShallowCopy()
        {
            return (_ConstructValues)this.MemberwiseClone();
        }

        /// <summary>
        /// Gets a value that indicates whether the current instance and the parameter object are equal.
        /// </summary>
        /// <param name="other">Another entity values object to compare with this instance for equality.</param>
        /// <returns>true if the objects are equal; otherwise, false.</returns>
        internal bool ValuesEqual(_ConstructValues other)
        {
            return this == other || other != null && 
                this.Id == other.Id && 
                this.PrimaryData == other.PrimaryData && 
                this.SecondaryData == other.SecondaryData && 
                this.VersionDate == other.VersionDate && 
                this.LastModifiedDate == other.LastModifiedDate && 
                this.PervasiveGlobalDataSourceId == other.PervasiveGlobalDataSourceId && 
                this.Note == other.Note && 
                this.Developer == other.Developer && 
                this.Description == other.Description;
        }

        /// <summary>
        /// The Id value.
        /// </summary>
        internal int Id;

        /// <summary>
        /// The PrimaryData value.
        /// </summary>
        internal string PrimaryData = string.Empty;

        /// <summary>
        /// The SecondaryData value.
        /// </summary>
        internal string SecondaryData = string.Empty;

        /// <summary>
        /// The VersionDate value.
        /// </summary>
        internal DateTime VersionDate;

        /// <summary>
        /// The LastModifiedDate value.
        /// </summary>
        internal DateTime LastModifiedDate;

        /// <summary>
        /// The PervasiveGlobalDataSourceId value.
        /// </summary>
        internal System.Guid PervasiveGlobalDataSourceId;

        /// <summary>
        /// The Note value.
        /// </summary>
        internal string Note = string.Empty;

        /// <summary>
        /// The Developer value.
        /// </summary>
        internal string Developer = string.Empty;

        /// <summary>
        /// The Description value.
        /// </summary>
        internal string Description = string.Empty;
    }
}
