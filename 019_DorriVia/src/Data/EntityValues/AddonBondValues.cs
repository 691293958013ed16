using System.CodeDom.Compiler;

namespace DorriVia.Data.EntityValues
{
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class AddonBondValues
	{
		internal const string TableName = "AddonBond";
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_AddonBond_BulkUpdate]";
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_AddonBond_BulkInsert]";
		internal const string BulkUpsertTableParameterName = "InputTable";
		internal const string EstimateIdColumnName = "EstimateId";
		internal const string AddonBondIdColumnName = "AddonBondId";
		internal const string AddonIdColumnName = "AddonId";
		internal const string OrdinalityColumnName = "Ordinality";
		internal const string PercentColumnName = "Percent";
		internal const string AmountColumnName = "Amount";

		internal int Id;
		internal int AddonId;
		internal int Ordinality;
		internal double Percent;
		internal double Amount;

		internal static AddonBondValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			return new AddonBondValues
			{
				Id = reader.GetInt32(0),
				AddonId = reader.GetInt32(1),
				Ordinality = reader.GetInt32(2),
				Percent = reader.GetDouble(3),
				Amount = reader.GetDouble(4),
			};
		}

		internal static AddonBondValues StandardDBRead(System.Data.IDataRecord reader)
		{
			return new AddonBondValues
			{
				Id = reader.GetInt32(0),
				AddonId = reader.GetInt32(1),
				Ordinality = reader.GetInt32(2),
				Percent = reader.GetDouble(3),
				Amount = reader.GetDouble(4),
			};
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(7);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(AddonBondIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(AddonIdColumnName, AddonId));
			parameters.Add(ParameterHelper.CreateParameter(OrdinalityColumnName, Ordinality));
			parameters.Add(ParameterHelper.CreateParameter(PercentColumnName, Percent));
			parameters.Add(ParameterHelper.CreateParameter(AmountColumnName, Amount));

			return parameters;
		}

		internal System.Collections.Generic.List<System.Data.Common.DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(7);

			if (!isInsert)
			{
				parameters.Add(ParameterHelper.CreateParameter(AddonBondIdColumnName, Id));
			}

			parameters.Add(ParameterHelper.CreateParameter(AddonIdColumnName, AddonId));
			parameters.Add(ParameterHelper.CreateParameter(OrdinalityColumnName, Ordinality));
			parameters.Add(ParameterHelper.CreateParameter(PercentColumnName, Percent));
			parameters.Add(ParameterHelper.CreateParameter(AmountColumnName, Amount));

			return parameters;
		}

		internal AddonBondValues ShallowCopy()
		{
			return (AddonBondValues)MemberwiseClone();
		}

		internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new[]
					{
						new System.Data.DataColumn("RowId", typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(AddonBondIdColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(AddonIdColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(OrdinalityColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(PercentColumnName, typeof(double))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(AmountColumnName, typeof(double))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
					};
		}

		internal static System.Data.DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new[]
					{
						new System.Data.DataColumn("RowId", typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(AddonBondIdColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(AddonIdColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(OrdinalityColumnName, typeof(int))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(PercentColumnName, typeof(double))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
						new System.Data.DataColumn(AmountColumnName, typeof(double))
						{
							AllowDBNull = false,
							MaxLength = -1,
						},
					};
		}

		internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				AddonId,
				Ordinality,
				Percent,
				Amount,
			});
		}

		internal void StandardDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
		{
			rows.Add(new object[]
			{
				rowId,
				Id,
				AddonId,
				Ordinality,
				Percent,
				Amount,
			});
		}

		internal bool ValuesEqual(AddonBondValues other)
		{
			return ReferenceEquals(this, other)
					|| (other != null
							&& Id == other.Id
							&& AddonId == other.AddonId
							&& Ordinality == other.Ordinality
							&& Percent.Equals(other.Percent)
							&& Amount.Equals(other.Amount))
					;
		}
	}
}
