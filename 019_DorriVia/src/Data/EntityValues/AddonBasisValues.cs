using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

#pragma warning disable 1591
namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0"), SuppressMessage("Style", "IDE0049: Use built-in type alias", Justification = "Legacy generated code")]
	internal sealed class AddonBasisValues
	{
		internal const string TableName = "AddonBasis";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_AddonBasis_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_AddonBasis_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const string AddonBasisIdColumnName = "AddonBasisId";
		internal const string ParentAddonNumberColumnName = "ParentAddonNumber";
		internal const string ChildAddonNumberColumnName = "ChildAddonNumber";
		internal const string EstimateIdColumnName = "EstimateId";


		internal Int32 Id;
		internal Int32 ParentAddonNumber;
		internal Int32 ChildAddonNumber;

		internal static AddonBasisValues EstimateDBRead(IDataRecord reader)
		{
			return new AddonBasisValues
            {
				Id = reader.GetInt32(0),
				ParentAddonNumber = reader.GetInt32(1),
				ChildAddonNumber = reader.GetInt32(2)
            };
		}

		internal static AddonBasisValues StandardDBRead(IDataRecord reader)
		{
			return new AddonBasisValues
            {
				Id = reader.GetInt32(0),
				ParentAddonNumber = reader.GetInt32(1),
				ChildAddonNumber = reader.GetInt32(2)
            };
		}


		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new List<DbParameter>(5);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(AddonBasisIdColumnName, Id));
			}
			parameters.Add(ParameterHelper.CreateParameter(ParentAddonNumberColumnName, ParentAddonNumber));
			parameters.Add(ParameterHelper.CreateParameter(ChildAddonNumberColumnName, ChildAddonNumber));
			return parameters;
		}

		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new List<DbParameter>(5);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(AddonBasisIdColumnName, Id));
			}
			parameters.Add(ParameterHelper.CreateParameter(ParentAddonNumberColumnName, ParentAddonNumber));
			parameters.Add(ParameterHelper.CreateParameter(ChildAddonNumberColumnName, ChildAddonNumber));
			return parameters;
		}


		internal AddonBasisValues ShallowCopy()
		{
			return (AddonBasisValues)MemberwiseClone();
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(AddonBasisIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ParentAddonNumberColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ChildAddonNumberColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(AddonBasisIdColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ParentAddonNumberColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 },
				new DataColumn(ChildAddonNumberColumnName, typeof(Int32)) { AllowDBNull = false, MaxLength = -1 }
			};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId,
				Id,
				ParentAddonNumber,
				ChildAddonNumber);
		}

		internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
		{
			rows.Add(
				rowId,
				Id,
				ParentAddonNumber,
				ChildAddonNumber);
		}

		internal bool ValuesEqual(AddonBasisValues other)
		{
			return ReferenceEquals(this, other) || ((object)other != null
				&& Id == other.Id
				&& ParentAddonNumber == other.ParentAddonNumber
				&& ChildAddonNumber == other.ChildAddonNumber);
		}

	}

}
#pragma warning restore 1591
