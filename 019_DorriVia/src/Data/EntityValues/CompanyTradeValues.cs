namespace DorriVia.Data.EntityValues
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;

    /// <summary>
    /// Represents data for a CompanyTrade row.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class CompanyTradeValues
	{
		//---------------------------
		// Constants
		//---------------------------

		/// <summary>
		/// The name of the table in the database.
		/// </summary>
		internal const string TableName = "CompanyTrade";

		/// <summary>
		/// The name of the stored procedure to call for bulk update.
		/// </summary>
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_CompanyTrade_BulkUpdate]";

		/// <summary>
		/// The name of the stored procedure to call for bulk insert.
		/// </summary>
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_CompanyTrade_BulkInsert]";

		/// <summary>
		/// The name of the table-valued parameter in the bulk insert and bulk update stored procedures.
		/// </summary>
		internal const string BulkUpsertTableParameterName = "InputTable";

		/// <summary>
		/// The maximum length of the AuditName column.
		/// </summary>
		internal const int MaximumAuditNameLength = 128;

		/// <summary>
		/// The name of the CompanyTradeId column
		/// </summary>
		internal const string CompanyTradeIdColumnName = "CompanyTradeId";

		/// <summary>
		/// The name of the CompanyId column
		/// </summary>
		internal const string CompanyIdColumnName = "CompanyId";

		/// <summary>
		/// The name of the TradeId column
		/// </summary>
		internal const string TradeIdColumnName = "TradeId";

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

		//---------------------------
		// Member Fields
		//---------------------------

		/// <summary>
		/// The value of the [CompanyTradeId] field.
		/// </summary>
		internal int Id; 

		/// <summary>
		/// The value of the [CompanyId] field.
		/// </summary>
		internal Guid CompanyId; 

		/// <summary>
		/// The value of the [TradeId] field.
		/// </summary>
		internal int TradeId; 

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
		/// Reads a new instance of <see cref="CompanyTradeValues"/> from an <see cref="IDataRecord"/> of the AddressBookDB database.
		/// </summary>
		internal static CompanyTradeValues AddressBookDBRead(IDataRecord reader)
		{
			CompanyTradeValues instance = new CompanyTradeValues()
			{
				Id = reader.GetInt32(0),
				CompanyId = reader.GetGuid(1),
				TradeId = reader.GetInt32(2),
				AuditDate = reader.GetDateTime(3),
				AuditName = reader.GetString(4).TrimEnd()
			};

			return instance;
		}

		/// <summary>
		/// Creates a list of <see cref="DbParameter"/> to be used when performing an insert and update on the AddressBookDB database.
		/// </summary>
		internal List<DbParameter> AddressBookDBCreateInsertUpdateParameters(bool isInsert)
		{
	        this.AuditDate = (this.AuditDate == DateTime.MinValue) ? System.DateTime.Now : this.AuditDate;
		        
			List<DbParameter> parameters = new List<DbParameter>(7);
			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(CompanyTradeValues.CompanyTradeIdColumnName, this.Id));
			}
			parameters.Add(ParameterHelper.CreateParameter(CompanyTradeValues.CompanyIdColumnName, this.CompanyId));
			parameters.Add(ParameterHelper.CreateParameter(CompanyTradeValues.TradeIdColumnName, this.TradeId));
			parameters.Add(ParameterHelper.CreateParameter(CompanyTradeValues.AuditDateColumnName, this.AuditDate));
			parameters.Add(ParameterHelper.CreateParameter(CompanyTradeValues.AuditNameColumnName, this.AuditName, CompanyTradeValues.MaximumAuditNameLength));

			return parameters;
		}

		/// <summary>
		/// Creates a copy of this <see cref="CompanyTradeValues"/> instance.
		/// </summary>
		internal CompanyTradeValues ShallowCopy()
		{
			return (CompanyTradeValues)this.MemberwiseClone();
		}

		/// <summary>
		/// Creates the columns for the associated table-valued parameter for bulk upsert.
		/// </summary>
		internal static DataColumn[] AddressBookDBCreateTableValuedParameterColumns()
		{
            DataColumn[] columns = new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyTradeValues.CompanyTradeIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyTradeValues.CompanyIdColumnName, typeof(Guid)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyTradeValues.TradeIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyTradeValues.AuditDateColumnName, typeof(DateTime)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(CompanyTradeValues.AuditNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = CompanyTradeValues.MaximumAuditNameLength }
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
                this.CompanyId,
                this.TradeId,
                this.AuditDate,
                this.AuditName
            );
		}

		/// <summary>
		/// Indicates whether this <see cref="CompanyTradeValues"/> has equal values to another <see cref="CompanyTradeValues"/>.
		/// </summary>
		/// <param name="other">Another <see cref="CompanyTradeValues"/>.</param>
		internal bool ValuesEqual(CompanyTradeValues other)
		{
			return object.ReferenceEquals(this, other) 
				|| other != null
				&& this.Id == other.Id
				&& this.CompanyId == other.CompanyId
				&& this.TradeId == other.TradeId
				&& this.AuditDate == other.AuditDate
				&& this.AuditName == other.AuditName;
		}
	}
}
