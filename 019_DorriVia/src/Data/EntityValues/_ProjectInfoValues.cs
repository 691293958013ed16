using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
		internal sealed class _ProjectInfoValues
		{	
			internal int Id;
			internal string Name = string.Empty;
			internal string Address = string.Empty;
			internal string City = string.Empty;
			internal string State = string.Empty;
			internal string ZipCode = string.Empty;
			internal string Country = string.Empty;
			internal string Note = string.Empty;
			internal Guid ClientCompanyId;
			internal Guid ClientPersonId;
			internal Guid ArchitectCompanyId;
			internal Guid ArchitectPersonId;
			internal Guid EngineerCompanyId;
			internal Guid EngineerPersonId;
			internal string ClientPersonName = string.Empty;
			internal string ArchitectPersonName = string.Empty;
			internal string EngineerPersonName = string.Empty;
			
		
			internal const string TableName = "_ProjectInfo";
			internal const string BulkUpdateStoredProcedureName = "[dbo].[est__ProjectInfo_BulkUpdate]";
			internal const string BulkInsertStoredProcedureName = "[dbo].[est__ProjectInfo_BulkInsert]";
			internal const string BulkUpsertTableParameterName = "InputTable";
			internal const int MaximumNameLength = 100;
			internal const int MaximumAddressLength = 150;
			internal const int MaximumCityLength = 60;
			internal const int MaximumStateLength = 4;
			internal const int MaximumZipCodeLength = 10;
			internal const int MaximumCountryLength = 30;
			internal const int MaximumClientPersonNameLength = 100;
			internal const int MaximumArchitectPersonNameLength = 100;
			internal const int MaximumEngineerPersonNameLength = 100;
			internal const string IdColumnName = "Id";
			internal const string NameColumnName = "Name";
			internal const string AddressColumnName = "Address";
			internal const string CityColumnName = "City";
			internal const string StateColumnName = "State";
			internal const string ZipCodeColumnName = "ZipCode";
			internal const string CountryColumnName = "Country";
			internal const string NoteColumnName = "Note";
			internal const string ClientCompanyIdColumnName = "ClientCompanyId";
			internal const string ClientPersonIdColumnName = "ClientPersonId";
			internal const string ArchitectCompanyIdColumnName = "ArchitectCompanyId";
			internal const string ArchitectPersonIdColumnName = "ArchitectPersonId";
			internal const string EngineerCompanyIdColumnName = "EngineerCompanyId";
			internal const string EngineerPersonIdColumnName = "EngineerPersonId";
			internal const string ClientPersonNameColumnName = "ClientPersonName";
			internal const string ArchitectPersonNameColumnName = "ArchitectPersonName";
			internal const string EngineerPersonNameColumnName = "EngineerPersonName";
			internal const string EstimateIdColumnName = "EstimateId";
			
			#region EstimateDBRead

			internal static _ProjectInfoValues EstimateDBRead(IDataRecord reader)
			{
				_ProjectInfoValues values = new _ProjectInfoValues();
				values.Id = reader.GetInt32(0);
				values.Name = (reader.GetString(1)).TrimEnd();
				values.Address = (reader.GetString(2)).TrimEnd();
				values.City = (reader.GetString(3)).TrimEnd();
				values.State = (reader.GetString(4)).TrimEnd();
				values.ZipCode = (reader.GetString(5)).TrimEnd();
				values.Country = (reader.GetString(6)).TrimEnd();
				values.Note = (reader.GetString(7)).TrimEnd();
				if (!reader.IsDBNull(8))
				{
					values.ClientCompanyId = reader.GetGuid(8);
				}
				if (!reader.IsDBNull(9))
				{
					values.ClientPersonId = reader.GetGuid(9);
				}
				if (!reader.IsDBNull(10))
				{
					values.ArchitectCompanyId = reader.GetGuid(10);
				}
				if (!reader.IsDBNull(11))
				{
					values.ArchitectPersonId = reader.GetGuid(11);
				}
				if (!reader.IsDBNull(12))
				{
					values.EngineerCompanyId = reader.GetGuid(12);
				}
				if (!reader.IsDBNull(13))
				{
					values.EngineerPersonId = reader.GetGuid(13);
				}
				values.ClientPersonName = (reader.GetString(14)).TrimEnd();
				values.ArchitectPersonName = (reader.GetString(15)).TrimEnd();
				values.EngineerPersonName = (reader.GetString(16)).TrimEnd();
				return values;
			}
			
			#endregion

			#region EstimateDBCreateInsertUpdateParameters

			internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
			{
				List<DbParameter> parameters = new List<DbParameter>(19);
				
				// Add values
				if (!isInsert)
				{
					parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
				}
				parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
				parameters.Add(ParameterHelper.CreateParameter(AddressColumnName, Address, MaximumAddressLength));
				parameters.Add(ParameterHelper.CreateParameter(CityColumnName, City, MaximumCityLength));
				parameters.Add(ParameterHelper.CreateParameter(StateColumnName, State, MaximumStateLength));
				parameters.Add(ParameterHelper.CreateParameter(ZipCodeColumnName, ZipCode, MaximumZipCodeLength));
				parameters.Add(ParameterHelper.CreateParameter(CountryColumnName, Country, MaximumCountryLength));
				parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
				parameters.Add(ParameterHelper.CreateNullableParameter(ClientCompanyIdColumnName, ClientCompanyId));
				parameters.Add(ParameterHelper.CreateNullableParameter(ClientPersonIdColumnName, ClientPersonId));
				parameters.Add(ParameterHelper.CreateNullableParameter(ArchitectCompanyIdColumnName, ArchitectCompanyId));
				parameters.Add(ParameterHelper.CreateNullableParameter(ArchitectPersonIdColumnName, ArchitectPersonId));
				parameters.Add(ParameterHelper.CreateNullableParameter(EngineerCompanyIdColumnName, EngineerCompanyId));
				parameters.Add(ParameterHelper.CreateNullableParameter(EngineerPersonIdColumnName, EngineerPersonId));
				parameters.Add(ParameterHelper.CreateParameter(ClientPersonNameColumnName, ClientPersonName, MaximumClientPersonNameLength));
				parameters.Add(ParameterHelper.CreateParameter(ArchitectPersonNameColumnName, ArchitectPersonName, MaximumArchitectPersonNameLength));
				parameters.Add(ParameterHelper.CreateParameter(EngineerPersonNameColumnName, EngineerPersonName, MaximumEngineerPersonNameLength));
				
				return parameters;
			}

			#endregion

			#region ShallowCopy

			/// <summary>
			/// Creates a shallow copy of the values. No deep copies are made.
			/// </summary>
			internal _ProjectInfoValues ShallowCopy()
			{
				return (_ProjectInfoValues)MemberwiseClone();
			}

			#endregion

			#region EstimateDBCreateTableValuedParameterColumns
			
			internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
			{
				DataColumn[] valueColumns = new DataColumn[]
				{
					new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength},
					new DataColumn(AddressColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumAddressLength},
					new DataColumn(CityColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCityLength},
					new DataColumn(StateColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumStateLength},
					new DataColumn(ZipCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumZipCodeLength},
					new DataColumn(CountryColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCountryLength},
					new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(ClientCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ClientPersonIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ArchitectCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ArchitectPersonIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(EngineerCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(EngineerPersonIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ClientPersonNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumClientPersonNameLength},
					new DataColumn(ArchitectPersonNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumArchitectPersonNameLength},
					new DataColumn(EngineerPersonNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumEngineerPersonNameLength},
				};
				
				return valueColumns;
			}
			
			#endregion

			#region MultiEstimateCreateTableValuedParameterColumns
			
			internal static DataColumn[] MultiEstimateCreateTableValuedParameterColumns()
			{
				DataColumn[] valueColumns = new DataColumn[]
				{
					new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(EstimateIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(IdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength},
					new DataColumn(AddressColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumAddressLength},
					new DataColumn(CityColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCityLength},
					new DataColumn(StateColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumStateLength},
					new DataColumn(ZipCodeColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumZipCodeLength},
					new DataColumn(CountryColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumCountryLength},
					new DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1},
					new DataColumn(ClientCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ClientPersonIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ArchitectCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ArchitectPersonIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(EngineerCompanyIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(EngineerPersonIdColumnName, typeof(Guid)) { AllowDBNull = true, MaxLength = -1},
					new DataColumn(ClientPersonNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumClientPersonNameLength},
					new DataColumn(ArchitectPersonNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumArchitectPersonNameLength},
					new DataColumn(EngineerPersonNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumEngineerPersonNameLength},
				};
				
				return valueColumns;
			}
			
			#endregion

			#region EstimateDBAddTableValuedParameterRow

			internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
			{
				rows.Add(new object[] { rowId, Id, Name, Address, City, State, ZipCode, Country, Note, ParameterHelper.GetNullableRowParameter(ClientCompanyId), ParameterHelper.GetNullableRowParameter(ClientPersonId), ParameterHelper.GetNullableRowParameter(ArchitectCompanyId), ParameterHelper.GetNullableRowParameter(ArchitectPersonId), ParameterHelper.GetNullableRowParameter(EngineerCompanyId), ParameterHelper.GetNullableRowParameter(EngineerPersonId), ClientPersonName, ArchitectPersonName, EngineerPersonName });
			}

			#endregion

			#region MultiEstimateAddTableValuedParameterRow
			
			internal void MultiEstimateAddTableValuedParameterRow(int rowId, int estimateId, DataRowCollection rows)
			{
				rows.Add(new object[] { rowId, estimateId, Id, Name, Address, City, State, ZipCode, Country, Note, ParameterHelper.GetNullableRowParameter(ClientCompanyId), ParameterHelper.GetNullableRowParameter(ClientPersonId), ParameterHelper.GetNullableRowParameter(ArchitectCompanyId), ParameterHelper.GetNullableRowParameter(ArchitectPersonId), ParameterHelper.GetNullableRowParameter(EngineerCompanyId), ParameterHelper.GetNullableRowParameter(EngineerPersonId), ClientPersonName, ArchitectPersonName, EngineerPersonName });
			}

			#endregion

			#region ValuesEqual

			internal bool ValuesEqual(_ProjectInfoValues other)
			{
				return (this == other
					|| (other != null
						&& Id == other.Id
						&& Name == other.Name
						&& Address == other.Address
						&& City == other.City
						&& State == other.State
						&& ZipCode == other.ZipCode
						&& Country == other.Country
						&& Note == other.Note
						&& ClientCompanyId == other.ClientCompanyId
						&& ClientPersonId == other.ClientPersonId
						&& ArchitectCompanyId == other.ArchitectCompanyId
						&& ArchitectPersonId == other.ArchitectPersonId
						&& EngineerCompanyId == other.EngineerCompanyId
						&& EngineerPersonId == other.EngineerPersonId
						&& ClientPersonName == other.ClientPersonName
						&& ArchitectPersonName == other.ArchitectPersonName
						&& EngineerPersonName == other.EngineerPersonName
					));
			}
			
			#endregion
		}
}
