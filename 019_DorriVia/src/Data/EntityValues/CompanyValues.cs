namespace DorriVia.Data.EntityValues
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;

    /// <summary>
    /// Represents data for a Company row.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class CompanyValues
	{
		//---------------------------
		// Constants
		//---------------------------

		/// <summary>
		/// The name of the table in the database.
		/// </summary>
		internal const string TableName = "Company";

		/// <summary>
		/// The name of the stored procedure to call for bulk update.
		/// </summary>
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_Company_BulkUpdate]";

		/// <summary>
		/// The name of the stored procedure to call for bulk insert.
		/// </summary>
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_Company_BulkInsert]";

		/// <summary>
		/// The name of the table-valued parameter in the bulk insert and bulk update stored procedures.
		/// </summary>
		internal const string BulkUpsertTableParameterName = "InputTable";

		/// <summary>
		/// The maximum length of the Name column.
		/// </summary>
		internal const int MaximumNameLength = 100;

		/// <summary>
		/// The maximum length of the SortAs column.
		/// </summary>
		internal const int MaximumSortAsLength = 50;

		/// <summary>
		/// The maximum length of the Location column.
		/// </summary>
		internal const int MaximumLocationLength = 100;

		/// <summary>
		/// The maximum length of the PrimaryPhone column.
		/// </summary>
		internal const int MaximumPrimaryPhoneLength = 15;

		/// <summary>
		/// The maximum length of the OtherPhone column.
		/// </summary>
		internal const int MaximumOtherPhoneLength = 15;

		/// <summary>
		/// The maximum length of the PrimaryFax column.
		/// </summary>
		internal const int MaximumPrimaryFaxLength = 15;

		/// <summary>
		/// The maximum length of the EmailAddress column.
		/// </summary>
		internal const int MaximumEmailAddressLength = 254;

		/// <summary>
		/// The maximum length of the WebAddress column.
		/// </summary>
		internal const int MaximumWebAddressLength = 255;

		/// <summary>
		/// The maximum length of the AuditName column.
		/// </summary>
		internal const int MaximumAuditNameLength = 128;

		/// <summary>
		/// The name of the CompanyId column
		/// </summary>
		internal const string CompanyIdColumnName = "CompanyId";

		/// <summary>
		/// The name of the Name column
		/// </summary>
		internal const string NameColumnName = "Name";

		/// <summary>
		/// The name of the SortAs column
		/// </summary>
		internal const string SortAsColumnName = "SortAs";

		/// <summary>
		/// The name of the RegionId column
		/// </summary>
		internal const string RegionIdColumnName = "RegionId";

		/// <summary>
		/// The name of the Location column
		/// </summary>
		internal const string LocationColumnName = "Location";

		/// <summary>
		/// The name of the PrimaryPhone column
		/// </summary>
		internal const string PrimaryPhoneColumnName = "PrimaryPhone";

		/// <summary>
		/// The name of the OtherPhone column
		/// </summary>
		internal const string OtherPhoneColumnName = "OtherPhone";

		/// <summary>
		/// The name of the PrimaryFax column
		/// </summary>
		internal const string PrimaryFaxColumnName = "PrimaryFax";

		/// <summary>
		/// The name of the EmailAddress column
		/// </summary>
		internal const string EmailAddressColumnName = "EmailAddress";

		/// <summary>
		/// The name of the WebAddress column
		/// </summary>
		internal const string WebAddressColumnName = "WebAddress";

		/// <summary>
		/// The name of the ShippingAddressId column
		/// </summary>
		internal const string ShippingAddressIdColumnName = "ShippingAddressId";

		/// <summary>
		/// The name of the RemittanceAddressId column
		/// </summary>
		internal const string RemittanceAddressIdColumnName = "RemittanceAddressId";

		/// <summary>
		/// The name of the StreetAddressId column
		/// </summary>
		internal const string StreetAddressIdColumnName = "StreetAddressId";

		/// <summary>
		/// The name of the OtherAddressId column
		/// </summary>
		internal const string OtherAddressIdColumnName = "OtherAddressId";

		/// <summary>
		/// The name of the IsMinorityBusinessEnterprise column
		/// </summary>
		internal const string IsMinorityBusinessEnterpriseColumnName = "IsMinorityBusinessEnterprise";

		/// <summary>
		/// The name of the IsWomenBusinessEnterprise column
		/// </summary>
		internal const string IsWomenBusinessEnterpriseColumnName = "IsWomenBusinessEnterprise";

		/// <summary>
		/// The name of the IsSmallBusinessEnterprise column
		/// </summary>
		internal const string IsSmallBusinessEnterpriseColumnName = "IsSmallBusinessEnterprise";

		/// <summary>
		/// The name of the IsDisadvantagedBusinessEnterprise column
		/// </summary>
		internal const string IsDisadvantagedBusinessEnterpriseColumnName = "IsDisadvantagedBusinessEnterprise";

		/// <summary>
		/// The name of the IsVeteranBusinessEnterprise column
		/// </summary>
		internal const string IsVeteranBusinessEnterpriseColumnName = "IsVeteranBusinessEnterprise";

		/// <summary>
		/// The name of the IsInactive column
		/// </summary>
		internal const string IsInactiveColumnName = "IsInactive";

		/// <summary>
		/// The name of the Note column
		/// </summary>
		internal const string NoteColumnName = "Note";

		/// <summary>
		/// The name of the AuditDate column
		/// </summary>
		internal const string AuditDateColumnName = "AuditDate";

		/// <summary>
		/// The name of the AuditName column
		/// </summary>
		internal const string AuditNameColumnName = "AuditName";

		/// <summary>
		/// The name of the RowUpdatedStamp column
		/// </summary>
		internal const string RowUpdatedStampColumnName = "RowUpdatedStamp";

		/// <summary>
		/// The SELECT statement for the AddressBookDB database.
		/// </summary>
		internal const string AddressBookDBSelectStatement = @"
SELECT
    [CompanyId],
    [Name],
    [SortAs],
    [RegionId],
    [Location],
    [PrimaryPhone],
    [OtherPhone],
    [PrimaryFax],
    [EmailAddress],
    [WebAddress],
    [ShippingAddressId],
    [RemittanceAddressId],
    [StreetAddressId],
    [OtherAddressId],
    [IsMinorityBusinessEnterprise],
    [IsWomenBusinessEnterprise],
    [IsSmallBusinessEnterprise],
    [IsDisadvantagedBusinessEnterprise],
    [IsVeteranBusinessEnterprise],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Company] ";

		/// <summary>
		/// The SELECT statement, with a filter for <see cref="Id"/> in the AddressBookDB database.
		/// </summary>
		internal const string AddressBookDBSelectCompanyIdStatement = @"
SELECT
    [CompanyId],
    [Name],
    [SortAs],
    [RegionId],
    [Location],
    [PrimaryPhone],
    [OtherPhone],
    [PrimaryFax],
    [EmailAddress],
    [WebAddress],
    [ShippingAddressId],
    [RemittanceAddressId],
    [StreetAddressId],
    [OtherAddressId],
    [IsMinorityBusinessEnterprise],
    [IsWomenBusinessEnterprise],
    [IsSmallBusinessEnterprise],
    [IsDisadvantagedBusinessEnterprise],
    [IsVeteranBusinessEnterprise],
    [IsInactive],
    [Note],
    [AuditDate],
    [AuditName]
FROM
    [dbo].[Company]
WHERE
    [CompanyId] = @CompanyId ";

		/// <summary>
		/// SQL statement to query the number of rows in the table in the database.
		/// </summary>
		internal const string AddressBookDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[Company]";

		//---------------------------
		// Member Fields
		//---------------------------

		/// <summary>
		/// The value of the [CompanyId] field.
		/// </summary>
		internal Guid Id; 

		/// <summary>
		/// The value of the [Name] field.
		/// </summary>
		internal string Name = string.Empty; 

		/// <summary>
		/// The value of the [SortAs] field.
		/// </summary>
		internal string SortAs = string.Empty; 

		/// <summary>
		/// The value of the [RegionId] field.
		/// </summary>
		internal int RegionId; 

		/// <summary>
		/// The value of the [Location] field.
		/// </summary>
		internal string Location = string.Empty; 

		/// <summary>
		/// The value of the [PrimaryPhone] field.
		/// </summary>
		internal string PrimaryPhone = string.Empty; 

		/// <summary>
		/// The value of the [OtherPhone] field.
		/// </summary>
		internal string OtherPhone = string.Empty; 

		/// <summary>
		/// The value of the [PrimaryFax] field.
		/// </summary>
		internal string PrimaryFax = string.Empty; 

		/// <summary>
		/// The value of the [EmailAddress] field.
		/// </summary>
		internal string EmailAddress = string.Empty; 

		/// <summary>
		/// The value of the [WebAddress] field.
		/// </summary>
		internal string WebAddress = string.Empty; 

		/// <summary>
		/// The value of the [ShippingAddressId] field.
		/// </summary>
		internal int ShippingAddressId; 

		/// <summary>
		/// The value of the [RemittanceAddressId] field.
		/// </summary>
		internal int RemittanceAddressId; 

		/// <summary>
		/// The value of the [StreetAddressId] field.
		/// </summary>
		internal int StreetAddressId; 

		/// <summary>
		/// The value of the [OtherAddressId] field.
		/// </summary>
		internal int OtherAddressId; 

		/// <summary>
		/// The value of the [IsMinorityBusinessEnterprise] field.
		/// </summary>
		internal bool IsMinorityBusinessEnterprise; 

		/// <summary>
		/// The value of the [IsWomenBusinessEnterprise] field.
		/// </summary>
		internal bool IsWomenBusinessEnterprise; 

		/// <summary>
		/// The value of the [IsSmallBusinessEnterprise] field.
		/// </summary>
		internal bool IsSmallBusinessEnterprise; 

		/// <summary>
		/// The value of the [IsDisadvantagedBusinessEnterprise] field.
		/// </summary>
		internal bool IsDisadvantagedBusinessEnterprise; 

		/// <summary>
		/// The value of the [IsVeteranBusinessEnterprise] field.
		/// </summary>
		internal bool IsVeteranBusinessEnterprise; 

		/// <summary>
		/// The value of the [IsInactive] field.
		/// </summary>
		internal bool IsInactive; 

		/// <summary>
		/// The value of the [Note] field.
		/// </summary>
		internal string Note = string.Empty; 

		/// <summary>
		/// The value of the [AuditDate] field.
		/// </summary>
		internal DateTime AuditDate; 

		/// <summary>
		/// The value of the [AuditName] field.
		/// </summary>
		internal string AuditName = string.Empty; 

		//---------------------------
		// Methods - AddressBookDB database
		//---------------------------

		/// <summary>
		/// Reads a new instance of <see cref="CompanyValues"/> from an <see cref="IDataRecord"/> of the AddressBookDB database.
		/// </summary>
		internal static CompanyValues AddressBookDBRead(IDataRecord reader)
		{
            var instance = new CompanyValues();

			instance.Id = reader.GetGuid(0);
			instance.Name = reader.GetString(1).TrimEnd();
			instance.SortAs = reader.GetString(2).TrimEnd();
            if (!reader.IsDBNull(3))
            {
                instance.RegionId = reader.GetInt32(3);
            }
			instance.Location = reader.GetString(4).TrimEnd();
			instance.PrimaryPhone = reader.GetString(5).TrimEnd();
			instance.OtherPhone = reader.GetString(6).TrimEnd();
			instance.PrimaryFax = reader.GetString(7).TrimEnd();
			instance.EmailAddress = reader.GetString(8).TrimEnd();
			instance.WebAddress = reader.GetString(9).TrimEnd();
            if (!reader.IsDBNull(10))
            {
                instance.ShippingAddressId = reader.GetInt32(10);
            }
            if (!reader.IsDBNull(11))
            {
                instance.RemittanceAddressId = reader.GetInt32(11);
            }
            if (!reader.IsDBNull(12))
            {
                instance.StreetAddressId = reader.GetInt32(12);
            }
            if (!reader.IsDBNull(13))
            {
                instance.OtherAddressId = reader.GetInt32(13);
            }
			instance.IsMinorityBusinessEnterprise = reader.GetBoolean(14);
			instance.IsWomenBusinessEnterprise = reader.GetBoolean(15);
			instance.IsSmallBusinessEnterprise = reader.GetBoolean(16);
			instance.IsDisadvantagedBusinessEnterprise = reader.GetBoolean(17);
			instance.IsVeteranBusinessEnterprise = reader.GetBoolean(18);
			instance.IsInactive = reader.GetBoolean(19);
			instance.Note = reader.GetString(20).TrimEnd();
			instance.AuditDate = reader.GetDateTime(21);
			instance.AuditName = reader.GetString(22).TrimEnd();

			return instance;
		}

		/// <summary>
		/// Creates a list of <see cref="DbParameter"/> to be used when performing an insert and update on the AddressBookDB database.
		/// </summary>
		internal List<DbParameter> AddressBookDBCreateInsertUpdateParameters(bool isInsert)
		{
	        this.AuditDate = (this.AuditDate == DateTime.MinValue) ? System.DateTime.Now : this.AuditDate;

			List<DbParameter> parameters = new List<DbParameter>(25)
			{
				ParameterHelper.CreateParameter(CompanyValues.CompanyIdColumnName, this.Id),
				ParameterHelper.CreateParameter(CompanyValues.NameColumnName, this.Name, CompanyValues.MaximumNameLength),
				ParameterHelper.CreateParameter(CompanyValues.SortAsColumnName, this.SortAs, CompanyValues.MaximumSortAsLength),
				ParameterHelper.CreateNullableParameter(CompanyValues.RegionIdColumnName, this.RegionId),
				ParameterHelper.CreateParameter(CompanyValues.LocationColumnName, this.Location, CompanyValues.MaximumLocationLength),
				ParameterHelper.CreateParameter(CompanyValues.PrimaryPhoneColumnName, this.PrimaryPhone, CompanyValues.MaximumPrimaryPhoneLength),
				ParameterHelper.CreateParameter(CompanyValues.OtherPhoneColumnName, this.OtherPhone, CompanyValues.MaximumOtherPhoneLength),
				ParameterHelper.CreateParameter(CompanyValues.PrimaryFaxColumnName, this.PrimaryFax, CompanyValues.MaximumPrimaryFaxLength),
				ParameterHelper.CreateParameter(CompanyValues.EmailAddressColumnName, this.EmailAddress, CompanyValues.MaximumEmailAddressLength),
				ParameterHelper.CreateParameter(CompanyValues.WebAddressColumnName, this.WebAddress, CompanyValues.MaximumWebAddressLength),
				ParameterHelper.CreateNullableParameter(CompanyValues.ShippingAddressIdColumnName, this.ShippingAddressId),
				ParameterHelper.CreateNullableParameter(CompanyValues.RemittanceAddressIdColumnName, this.RemittanceAddressId),
				ParameterHelper.CreateNullableParameter(CompanyValues.StreetAddressIdColumnName, this.StreetAddressId),
				ParameterHelper.CreateNullableParameter(CompanyValues.OtherAddressIdColumnName, this.OtherAddressId),
				ParameterHelper.CreateParameter(CompanyValues.IsMinorityBusinessEnterpriseColumnName, this.IsMinorityBusinessEnterprise),
				ParameterHelper.CreateParameter(CompanyValues.IsWomenBusinessEnterpriseColumnName, this.IsWomenBusinessEnterprise),
				ParameterHelper.CreateParameter(CompanyValues.IsSmallBusinessEnterpriseColumnName, this.IsSmallBusinessEnterprise),
				ParameterHelper.CreateParameter(CompanyValues.IsDisadvantagedBusinessEnterpriseColumnName, this.IsDisadvantagedBusinessEnterprise),
				ParameterHelper.CreateParameter(CompanyValues.IsVeteranBusinessEnterpriseColumnName, this.IsVeteranBusinessEnterprise),
				ParameterHelper.CreateParameter(CompanyValues.IsInactiveColumnName, this.IsInactive),
				ParameterHelper.CreateParameter(CompanyValues.NoteColumnName, this.Note, -1),
				ParameterHelper.CreateParameter(CompanyValues.AuditDateColumnName, this.AuditDate),
				ParameterHelper.CreateParameter(CompanyValues.AuditNameColumnName, this.AuditName, CompanyValues.MaximumAuditNameLength)
			};

			return parameters;
		}

		/// <summary>
		/// Creates a copy of this <see cref="CompanyValues"/> instance.
		/// </summary>
		internal CompanyValues ShallowCopy()
		{
			return (CompanyValues)this.MemberwiseClone();
		}

		/// <summary>
		/// Creates the columns for the associated table-valued parameter for bulk upsert.
		/// </summary>
		internal static DataColumn[] AddressBookDBCreateTableValuedParameterColumns()
		{
            DataColumn[] columns = new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.CompanyIdColumnName, typeof(Guid)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumNameLength },
				new DataColumn(CompanyValues.SortAsColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumSortAsLength },
				new DataColumn(CompanyValues.RegionIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
				new DataColumn(CompanyValues.LocationColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumLocationLength },
				new DataColumn(CompanyValues.PrimaryPhoneColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumPrimaryPhoneLength },
				new DataColumn(CompanyValues.OtherPhoneColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumOtherPhoneLength },
				new DataColumn(CompanyValues.PrimaryFaxColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumPrimaryFaxLength },
				new DataColumn(CompanyValues.EmailAddressColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumEmailAddressLength },
				new DataColumn(CompanyValues.WebAddressColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumWebAddressLength },
				new DataColumn(CompanyValues.ShippingAddressIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
				new DataColumn(CompanyValues.RemittanceAddressIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
				new DataColumn(CompanyValues.StreetAddressIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
				new DataColumn(CompanyValues.OtherAddressIdColumnName, typeof(int)) { AllowDBNull = true, MaxLength = -1 },
				new DataColumn(CompanyValues.IsMinorityBusinessEnterpriseColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.IsWomenBusinessEnterpriseColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.IsSmallBusinessEnterpriseColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.IsDisadvantagedBusinessEnterpriseColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.IsVeteranBusinessEnterpriseColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.IsInactiveColumnName, typeof(bool)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.AuditDateColumnName, typeof(DateTime)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyValues.AuditNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyValues.MaximumAuditNameLength }
            };

			return columns;
		}

		/// <summary>
		/// Adds table-valued parameter values for bulk update.
		/// </summary>
		internal void AddressBookDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
                rowId,
				this.Id,
				this.Name,
				this.SortAs,
				ParameterHelper.GetNullableRowParameter(this.RegionId),
				this.Location,
				this.PrimaryPhone,
				this.OtherPhone,
				this.PrimaryFax,
				this.EmailAddress,
				this.WebAddress,
				ParameterHelper.GetNullableRowParameter(this.ShippingAddressId),
				ParameterHelper.GetNullableRowParameter(this.RemittanceAddressId),
				ParameterHelper.GetNullableRowParameter(this.StreetAddressId),
				ParameterHelper.GetNullableRowParameter(this.OtherAddressId),
				this.IsMinorityBusinessEnterprise,
				this.IsWomenBusinessEnterprise,
				this.IsSmallBusinessEnterprise,
				this.IsDisadvantagedBusinessEnterprise,
				this.IsVeteranBusinessEnterprise,
				this.IsInactive,
				this.Note,
				this.AuditDate,
				this.AuditName
            );
		}

		/// <summary>
		/// Indicates whether this <see cref="CompanyValues"/> has equal values to another <see cref="CompanyValues"/>.
		/// </summary>
		/// <param name="other">Another <see cref="CompanyValues"/>.</param>
		internal bool ValuesEqual(CompanyValues other)
		{
			return object.ReferenceEquals(this, other) 
				|| other != null
				&& this.Id == other.Id
				&& this.Name == other.Name
				&& this.SortAs == other.SortAs
				&& this.RegionId == other.RegionId
				&& this.Location == other.Location
				&& this.PrimaryPhone == other.PrimaryPhone
				&& this.OtherPhone == other.OtherPhone
				&& this.PrimaryFax == other.PrimaryFax
				&& this.EmailAddress == other.EmailAddress
				&& this.WebAddress == other.WebAddress
				&& this.ShippingAddressId == other.ShippingAddressId
				&& this.RemittanceAddressId == other.RemittanceAddressId
				&& this.StreetAddressId == other.StreetAddressId
				&& this.OtherAddressId == other.OtherAddressId
				&& this.IsMinorityBusinessEnterprise == other.IsMinorityBusinessEnterprise
				&& this.IsWomenBusinessEnterprise == other.IsWomenBusinessEnterprise
				&& this.IsSmallBusinessEnterprise == other.IsSmallBusinessEnterprise
				&& this.IsDisadvantagedBusinessEnterprise == other.IsDisadvantagedBusinessEnterprise
				&& this.IsVeteranBusinessEnterprise == other.IsVeteranBusinessEnterprise
				&& this.IsInactive == other.IsInactive
				&& this.Note == other.Note
				&& this.AuditDate == other.AuditDate
				&& this.AuditName == other.AuditName;
		}
	}
}
