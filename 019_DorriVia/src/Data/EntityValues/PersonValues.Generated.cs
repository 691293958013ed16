namespace DorriVia.Data.EntityValues
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;

    /// <summary>
    /// Parameter manipulation helper methods.
    /// </summary>
    internal static class ParameterHelper
    {
        /// <summary>
        /// Returns a name reference valued parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateParameter(string name, object value)
        {
            return new SqlParameter("@" + name, value);
        }

        /// <summary>
        /// Returns a name and type specified valued parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <param name="maximumSize">Parameter maximum size.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateParameter(string name, object value, int maximumSize)
        {
            return new SqlParameter("@" + name, value) { Size = maximumSize };
        }

        /// <summary>
        /// Returns a name and value reference nullable parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateNullableParameter(string name, string value)
        {
            return CreateParameter(name, string.IsNullOrEmpty(value) ? DBNull.Value : (object)value);
        }

        /// <summary>
        /// Returns a name and type specified nullable parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <param name="maximumSize">Parameter maximum size.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateNullableParameter(string name, string value, int maximumSize)
        {
            return CreateParameter(name, string.IsNullOrEmpty(value) ? DBNull.Value : (object)value, maximumSize);
        }

        /// <summary>
        /// Returns a name and value reference nullable parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateNullableParameter(string name, int value)
        {
            return CreateParameter(name, value == 0 ? DBNull.Value : (object)value);
        }

        /// <summary>
        /// Returns a name and value reference nullable parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateNullableParameter(string name, DateTime value)
        {
            return CreateParameter(name, value == DateTime.MinValue ? DBNull.Value : (object)value);
        }

        /// <summary>
        /// Returns a name and value reference nullable parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateNullableParameter(string name, Guid value)
        {
            return CreateParameter(name, value == Guid.Empty ? DBNull.Value : (object)value);
        }

        /// <summary>
        /// Returns a name and value reference nullable parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="value">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateNullableParameter(string name, byte[] value)
        {
            DbParameter parameter = CreateParameter(name, value == null ? DBNull.Value : (object)value);
            parameter.DbType = DbType.Binary;
            return parameter;
        }

        /// <summary>
        /// Gets the value to be used in table valued parameters.
        /// </summary>
        /// <param name="value">Value to appraise.</param>
        /// <returns>Value to be inserted in table valued parameters.</returns>
        internal static object GetNullableRowParameter(int value)
        {
            return value == 0 ? DBNull.Value : (object)value;
        }

        /// <summary>
        /// Gets the value to be used in table valued parameters.
        /// </summary>
        /// <param name="value">Value to appraise.</param>
        /// <returns>Value to be inserted in table valued parameters.</returns>
        internal static object GetNullableRowParameter(string value)
        {
            return string.IsNullOrEmpty(value) ? DBNull.Value : (object)value;
        }

        /// <summary>
        /// Gets the value to be used in table valued parameters.
        /// </summary>
        /// <param name="value">Value to appraise.</param>
        /// <returns>Value to be inserted in table valued parameters.</returns>
        internal static object GetNullableRowParameter(DateTime value)
        {
            return value == DateTime.MinValue ? DBNull.Value : (object)value;
        }

        /// <summary>
        /// Gets the value to be used in table valued parameters.
        /// </summary>
        /// <param name="value">Value to appraise.</param>
        /// <returns>Value to be inserted in table valued parameters.</returns>
        internal static object GetNullableRowParameter(Guid value)
        {
            return value == Guid.Empty ? DBNull.Value : (object)value;
        }

        /// <summary>
        /// Gets the value to be used in table valued parameters.
        /// </summary>
        /// <param name="value">Value to appraise.</param>
        /// <returns>Value to be inserted in table valued parameters.</returns>
        internal static object GetNullableRowParameter(byte[] value)
        {
            return value == null ? DBNull.Value : (object)value;
        }

        /// <summary>
        /// Returns a table valued parameter.
        /// </summary>
        /// <param name="name">Parameter name.</param>
        /// <param name="table">Parameter value.</param>
        /// <returns>Created parameter.</returns>
        internal static DbParameter CreateStructuredParameter(string name, DataTable table)
        {
            DbParameter parameter = new SqlParameter();

            parameter.ParameterName = "@" + name;
            parameter.IsNullable = false;
            if (parameter is SqlParameter sqlParameter)
            {
                sqlParameter.SqlDbType = SqlDbType.Structured;
            }

            parameter.Value = table;
            return parameter;
        }
    }

    /// <summary>
    /// PersonValues.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class PersonValues
    {
        /// <summary>
        /// Database table to which this entity is mapped to.
        /// </summary>
        internal const string TableName = "Person";

        /// <summary>
        /// The bulk update stored procedure name.
        /// </summary>
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Person_BulkUpdate]";

        /// <summary>
        /// The bulk insert stored procedure name.
        /// </summary>
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_Person_BulkInsert]";

        /// <summary>
        /// The input table parameter name.
        /// </summary>
        internal const string BulkUpsertTableParameterName = "InputTable";

        /// <summary>
        /// Maximum width of Name column.
        /// </summary>
        internal const int MaximumNameLength = 100;

        /// <summary>
        /// Maximum width of SortAs column.
        /// </summary>
        internal const int MaximumSortAsLength = 50;

        /// <summary>
        /// Maximum width of JobTitle column.
        /// </summary>
        internal const int MaximumJobTitleLength = 20;

        /// <summary>
        /// Maximum width of Department column.
        /// </summary>
        internal const int MaximumDepartmentLength = 30;

        /// <summary>
        /// Maximum width of BusinessPhone column.
        /// </summary>
        internal const int MaximumBusinessPhoneLength = 15;

        /// <summary>
        /// Maximum width of BusinessFax column.
        /// </summary>
        internal const int MaximumBusinessFaxLength = 15;

        /// <summary>
        /// Maximum width of BusinessPhoneExtension column.
        /// </summary>
        internal const int MaximumBusinessPhoneExtensionLength = 5;

        /// <summary>
        /// Maximum width of MobilePhone column.
        /// </summary>
        internal const int MaximumMobilePhoneLength = 15;

        /// <summary>
        /// Maximum width of OtherPhone1 column.
        /// </summary>
        internal const int MaximumOtherPhone1Length = 15;

        /// <summary>
        /// Maximum width of OtherPhone2 column.
        /// </summary>
        internal const int MaximumOtherPhone2Length = 15;

        /// <summary>
        /// Maximum width of OtherPhone3 column.
        /// </summary>
        internal const int MaximumOtherPhone3Length = 15;

        /// <summary>
        /// Maximum width of EmailAddress column.
        /// </summary>
        internal const int MaximumEmailAddressLength = 254;

        /// <summary>
        /// Maximum width of WebAddress column.
        /// </summary>
        internal const int MaximumWebAddressLength = 255;

        /// <summary>
        /// Maximum width of AuditName column.
        /// </summary>
        internal const int MaximumAuditNameLength = 128;

        /// <summary>
        /// The PersonId column.
        /// </summary>
        internal const string PersonIdColumnName = "PersonId";

        /// <summary>
        /// The CompanyId column.
        /// </summary>
        internal const string CompanyIdColumnName = "CompanyId";

        /// <summary>
        /// The PersonAddressId column.
        /// </summary>
        internal const string PersonAddressIdColumnName = "PersonAddressId";

        /// <summary>
        /// The Name column.
        /// </summary>
        internal const string NameColumnName = "Name";

        /// <summary>
        /// The SortAs column.
        /// </summary>
        internal const string SortAsColumnName = "SortAs";

        /// <summary>
        /// The JobTitle column.
        /// </summary>
        internal const string JobTitleColumnName = "JobTitle";

        /// <summary>
        /// The Department column.
        /// </summary>
        internal const string DepartmentColumnName = "Department";

        /// <summary>
        /// The BusinessPhone column.
        /// </summary>
        internal const string BusinessPhoneColumnName = "BusinessPhone";

        /// <summary>
        /// The BusinessFax column.
        /// </summary>
        internal const string BusinessFaxColumnName = "BusinessFax";

        /// <summary>
        /// The BusinessPhoneExtension column.
        /// </summary>
        internal const string BusinessPhoneExtensionColumnName = "BusinessPhoneExtension";

        /// <summary>
        /// The MobilePhone column.
        /// </summary>
        internal const string MobilePhoneColumnName = "MobilePhone";

        /// <summary>
        /// The OtherPhone1 column.
        /// </summary>
        internal const string OtherPhone1ColumnName = "OtherPhone1";

        /// <summary>
        /// The OtherPhone2 column.
        /// </summary>
        internal const string OtherPhone2ColumnName = "OtherPhone2";

        /// <summary>
        /// The OtherPhone3 column.
        /// </summary>
        internal const string OtherPhone3ColumnName = "OtherPhone3";

        /// <summary>
        /// The EmailAddress column.
        /// </summary>
        internal const string EmailAddressColumnName = "EmailAddress";

        /// <summary>
        /// The WebAddress column.
        /// </summary>
        internal const string WebAddressColumnName = "WebAddress";

        /// <summary>
        /// The IsInactive column.
        /// </summary>
        internal const string IsInactiveColumnName = "IsInactive";

        /// <summary>
        /// The Note column.
        /// </summary>
        internal const string NoteColumnName = "Note";

        /// <summary>
        /// The AuditDate column.
        /// </summary>
        internal const string AuditDateColumnName = "AuditDate";

        /// <summary>
        /// The AuditName column.
        /// </summary>
        internal const string AuditNameColumnName = "AuditName";

        /// <summary>
        /// The IsPrimaryEstimatingContact column.
        /// </summary>
        internal const string IsPrimaryEstimatingContactColumnName = "IsPrimaryEstimatingContact";

        /// <summary>
        /// The RowUpdatedStamp column.
        /// </summary>
        internal const string RowUpdatedStampColumnName = "RowUpdatedStamp";

        /// <summary>
        /// The select statement to use to retrieve values.
        /// </summary>
        internal const string AddressBookDBSelectStatement = @"
SELECT
    [PersonId],
    [CompanyId],
    [PersonAddressId],
    [Name],
    [SortAs],
    [JobTitle],
    [Department],
    [BusinessPhone],
    [BusinessFax],
    [BusinessPhoneExtension],
    [MobilePhone],
    [OtherPhone1],
    [OtherPhone2],
    [OtherPhone3],
    [EmailAddress],
    [WebAddress],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName],
    [IsPrimaryEstimatingContact]
FROM
    [dbo].[Person] ";

        /// <summary>
        /// The select statement to use to retrieve values.
        /// </summary>
        internal const string AddressBookDBSelectPersonIdStatement = @"
SELECT
    [PersonId],
    [CompanyId],
    [PersonAddressId],
    [Name],
    [SortAs],
    [JobTitle],
    [Department],
    [BusinessPhone],
    [BusinessFax],
    [BusinessPhoneExtension],
    [MobilePhone],
    [OtherPhone1],
    [OtherPhone2],
    [OtherPhone3],
    [EmailAddress],
    [WebAddress],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName],
    [IsPrimaryEstimatingContact]
FROM
    [dbo].[Person]
WHERE
    [PersonId] = @PersonId ";

        /// <summary>
        /// The select statement to use to retrieve values.
        /// </summary>
        internal const string AddressBookDBSelectCompanyIdStatement = @"
SELECT
    [PersonId],
    [CompanyId],
    [PersonAddressId],
    [Name],
    [SortAs],
    [JobTitle],
    [Department],
    [BusinessPhone],
    [BusinessFax],
    [BusinessPhoneExtension],
    [MobilePhone],
    [OtherPhone1],
    [OtherPhone2],
    [OtherPhone3],
    [EmailAddress],
    [WebAddress],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName],
    [IsPrimaryEstimatingContact]
FROM
    [dbo].[Person]
WHERE
    [CompanyId] = @CompanyId ";

        /// <summary>
        /// The select statement to use to retrieve values.
        /// </summary>
        internal const string AddressBookDBSelectCompanyIdIsPrimaryEstimatingContactStatement = @"
SELECT
    [PersonId],
    [CompanyId],
    [PersonAddressId],
    [Name],
    [SortAs],
    [JobTitle],
    [Department],
    [BusinessPhone],
    [BusinessFax],
    [BusinessPhoneExtension],
    [MobilePhone],
    [OtherPhone1],
    [OtherPhone2],
    [OtherPhone3],
    [EmailAddress],
    [WebAddress],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName],
    [IsPrimaryEstimatingContact]
FROM
    [dbo].[Person]
WHERE
    [CompanyId] = @CompanyId
    AND [IsPrimaryEstimatingContact] = @IsPrimaryEstimatingContact ";

        /// <summary>
        /// The select statement to use to retrieve a table count.
        /// </summary>
        internal const string AddressBookDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[Person]";

        /// <summary>
        /// The PersonId column value.
        /// </summary>
        internal Guid Id;

        /// <summary>
        /// The CompanyId column value.
        /// </summary>
        internal Guid CompanyId;

        /// <summary>
        /// The PersonAddressId column value.
        /// </summary>
        internal int PersonAddressId;

        /// <summary>
        /// The Name column value.
        /// </summary>
        internal string Name = string.Empty;

        /// <summary>
        /// The SortAs column value.
        /// </summary>
        internal string SortAs = string.Empty;

        /// <summary>
        /// The JobTitle column value.
        /// </summary>
        internal string JobTitle = string.Empty;

        /// <summary>
        /// The Department column value.
        /// </summary>
        internal string Department = string.Empty;

        /// <summary>
        /// The BusinessPhone column value.
        /// </summary>
        internal string BusinessPhone = string.Empty;

        /// <summary>
        /// The BusinessFax column value.
        /// </summary>
        internal string BusinessFax = string.Empty;

        /// <summary>
        /// The BusinessPhoneExtension column value.
        /// </summary>
        internal string BusinessPhoneExtension = string.Empty;

        /// <summary>
        /// The MobilePhone column value.
        /// </summary>
        internal string MobilePhone = string.Empty;

        /// <summary>
        /// The OtherPhone1 column value.
        /// </summary>
        internal string OtherPhone1 = string.Empty;

        /// <summary>
        /// The OtherPhone2 column value.
        /// </summary>
        internal string OtherPhone2 = string.Empty;

        /// <summary>
        /// The OtherPhone3 column value.
        /// </summary>
        internal string OtherPhone3 = string.Empty;

        /// <summary>
        /// The EmailAddress column value.
        /// </summary>
        internal string EmailAddress = string.Empty;

        /// <summary>
        /// The WebAddress column value.
        /// </summary>
        internal string WebAddress = string.Empty;

        /// <summary>
        /// The IsInactive column value.
        /// </summary>
        internal bool IsInactive;

        /// <summary>
        /// The Note column value.
        /// </summary>
        internal string Note = string.Empty;

        /// <summary>
        /// The AuditDate column value.
        /// </summary>
        internal DateTime AuditDate;

        /// <summary>
        /// The AuditName column value.
        /// </summary>
        internal string AuditName = string.Empty;

        /// <summary>
        /// The IsPrimaryEstimatingContact column value.
        /// </summary>
        internal bool IsPrimaryEstimatingContact;

        /// <summary>
        /// Converts the data in the passed in data record to an instance.
        /// </summary>
        /// <param name="reader">Data record containing the instance data.</param>
        /// <returns>The new instance.</returns>
        internal static PersonValues AddressBookDBRead(IDataRecord reader)
        {
            PersonValues entityValues = new PersonValues();

            entityValues.Id = reader.GetGuid(0);
            if (!reader.IsDBNull(1))
            {
                entityValues.CompanyId = reader.GetGuid(1);
            }

            if (!reader.IsDBNull(2))
            {
                entityValues.PersonAddressId = reader.GetInt32(2);
            }

            entityValues.Name = reader.GetString(3).TrimEnd();
            entityValues.SortAs = reader.GetString(4).TrimEnd();
            entityValues.JobTitle = reader.GetString(5).TrimEnd();
            entityValues.Department = reader.GetString(6).TrimEnd();
            entityValues.BusinessPhone = reader.GetString(7).TrimEnd();
            entityValues.BusinessFax = reader.GetString(8).TrimEnd();
            entityValues.BusinessPhoneExtension = reader.GetString(9).TrimEnd();
            entityValues.MobilePhone = reader.GetString(10).TrimEnd();
            entityValues.OtherPhone1 = reader.GetString(11).TrimEnd();
            entityValues.OtherPhone2 = reader.GetString(12).TrimEnd();
            entityValues.OtherPhone3 = reader.GetString(13).TrimEnd();
            entityValues.EmailAddress = reader.GetString(14).TrimEnd();
            entityValues.WebAddress = reader.GetString(15).TrimEnd();
            entityValues.IsInactive = reader.GetBoolean(16);
            entityValues.Note = reader.GetString(17).TrimEnd();
            entityValues.AuditDate = reader.GetDateTime(18);
            entityValues.AuditName = reader.GetString(19).TrimEnd();
            entityValues.IsPrimaryEstimatingContact = reader.GetBoolean(20);
            return entityValues;
        }

        /// <summary>
        /// Creates a list of parameters from an instance.
        /// </summary>
        /// <param name="isInsert">Flag indicating whether this is for insert or update..</param>
        /// <returns>The new list of parameters.</returns>
        internal List<DbParameter> AddressBookDBCreateInsertUpdateParameters(bool isInsert)
        {
            AuditDate = AuditDate == DateTime.MinValue ? System.DateTime.Now : AuditDate;
            return new List<DbParameter>(23)
            {
                ParameterHelper.CreateParameter("PersonId", Id),
                ParameterHelper.CreateNullableParameter("CompanyId", CompanyId),
                ParameterHelper.CreateNullableParameter("PersonAddressId", PersonAddressId),
                ParameterHelper.CreateParameter("Name", Name, 100),
                ParameterHelper.CreateParameter("SortAs", SortAs, 50),
                ParameterHelper.CreateParameter("JobTitle", JobTitle, 20),
                ParameterHelper.CreateParameter("Department", Department, 30),
                ParameterHelper.CreateParameter("BusinessPhone", BusinessPhone, 15),
                ParameterHelper.CreateParameter("BusinessFax", BusinessFax, 15),
                ParameterHelper.CreateParameter("BusinessPhoneExtension", BusinessPhoneExtension, 5),
                ParameterHelper.CreateParameter("MobilePhone", MobilePhone, 15),
                ParameterHelper.CreateParameter("OtherPhone1", OtherPhone1, 15),
                ParameterHelper.CreateParameter("OtherPhone2", OtherPhone2, 15),
                ParameterHelper.CreateParameter("OtherPhone3", OtherPhone3, 15),
                ParameterHelper.CreateParameter("EmailAddress", EmailAddress, 254),
                ParameterHelper.CreateParameter("WebAddress", WebAddress, 255),
                ParameterHelper.CreateParameter("IsInactive", IsInactive),
                ParameterHelper.CreateParameter("Note", Note, -1),
                ParameterHelper.CreateParameter("AuditDate", AuditDate),
                ParameterHelper.CreateParameter("AuditName", AuditName, 128),
                ParameterHelper.CreateParameter("IsPrimaryEstimatingContact", IsPrimaryEstimatingContact),
            };
        }

        /// <summary>
        /// Creates a copy of this entity.
        /// </summary>
        /// <returns>Entity copied.</returns>
        internal PersonValues ShallowCopy()
        {
            return (PersonValues)this.MemberwiseClone();
        }

        /// <summary>
        /// Creates a list of columns required for a table valued parameter.
        /// </summary>
        /// <returns>The required DataColumns for a table valued parameter.</returns>
        internal static DataColumn[] AddressBookDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("PersonId", typeof(Guid)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("CompanyId", typeof(Guid)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("PersonAddressId", typeof(int)) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn("Name", typeof(string)) { AllowDBNull = false, MaxLength = 100 },
                new DataColumn("SortAs", typeof(string)) { AllowDBNull = false, MaxLength = 50 },
                new DataColumn("JobTitle", typeof(string)) { AllowDBNull = false, MaxLength = 20 },
                new DataColumn("Department", typeof(string)) { AllowDBNull = false, MaxLength = 30 },
                new DataColumn("BusinessPhone", typeof(string)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("BusinessFax", typeof(string)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("BusinessPhoneExtension", typeof(string)) { AllowDBNull = false, MaxLength = 5 },
                new DataColumn("MobilePhone", typeof(string)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("OtherPhone1", typeof(string)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("OtherPhone2", typeof(string)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("OtherPhone3", typeof(string)) { AllowDBNull = false, MaxLength = 15 },
                new DataColumn("EmailAddress", typeof(string)) { AllowDBNull = false, MaxLength = 254 },
                new DataColumn("WebAddress", typeof(string)) { AllowDBNull = false, MaxLength = 255 },
                new DataColumn("IsInactive", typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("Note", typeof(string)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("AuditDate", typeof(DateTime)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn("AuditName", typeof(string)) { AllowDBNull = false, MaxLength = 128 },
                new DataColumn("IsPrimaryEstimatingContact", typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
            };
        }

        /// <summary>
        /// Creates a new table valued parameter row.
        /// </summary>
        /// <param name="rowId">Row identifier (required for correlation).</param>
        /// <param name="rows">Rows to be populated with column values.</param>
        internal void AddressBookDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId,
                Id,
                ParameterHelper.GetNullableRowParameter(CompanyId),
                ParameterHelper.GetNullableRowParameter(PersonAddressId),
                Name,
                SortAs,
                JobTitle,
                Department,
                BusinessPhone,
                BusinessFax,
                BusinessPhoneExtension,
                MobilePhone,
                OtherPhone1,
                OtherPhone2,
                OtherPhone3,
                EmailAddress,
                WebAddress,
                IsInactive,
                Note,
                AuditDate,
                AuditName,
                IsPrimaryEstimatingContact,
            });
        }

        /// <summary>
        /// Determines whether all values of two objects are equal.
        /// </summary>
        /// <param name="other">The object to compare to this instance.</param>
        /// <returns>True if the objects are equal, false otherwise.</returns>
        internal bool ValuesEqual(PersonValues other)
        {
            return object.ReferenceEquals(this, other) ||
                (other != null &&
                this.Id == other.Id &&
                this.CompanyId == other.CompanyId &&
                this.PersonAddressId == other.PersonAddressId &&
                this.Name == other.Name &&
                this.SortAs == other.SortAs &&
                this.JobTitle == other.JobTitle &&
                this.Department == other.Department &&
                this.BusinessPhone == other.BusinessPhone &&
                this.BusinessFax == other.BusinessFax &&
                this.BusinessPhoneExtension == other.BusinessPhoneExtension &&
                this.MobilePhone == other.MobilePhone &&
                this.OtherPhone1 == other.OtherPhone1 &&
                this.OtherPhone2 == other.OtherPhone2 &&
                this.OtherPhone3 == other.OtherPhone3 &&
                this.EmailAddress == other.EmailAddress &&
                this.WebAddress == other.WebAddress &&
                this.IsInactive == other.IsInactive &&
                this.Note == other.Note &&
                this.AuditDate == other.AuditDate &&
                this.AuditName == other.AuditName &&
                this.IsPrimaryEstimatingContact == other.IsPrimaryEstimatingContact);
        }
    }
}
