namespace DorriVia.Data.EntityValues
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using System.Data;
	using System.Data.Common;

	/// <summary>
	/// Represents a row in the ModelVariable database table.
	/// </summary>
	/// 
	/// <remarks>
	/// <para>
	/// Stores database-bound columns and functions for accessing and changing the persisted state of the ModelVariable
	/// table.
	/// </para>
	/// </remarks>
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class ModelVariableValues
	{
		/// <summary>
		/// The name of the database table that corresponds to this type.
		/// </summary>
		internal const string TableName = "ModelVariable";

		/// <summary>
		/// The name of the stored procedure used to perform a bulk update of the database table that corresponds to this type.
		/// </summary>
		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelVariable_BulkUpdate]";

		/// <summary>
		/// The name of the stored procedure used to perform a bulk insert of the database table that corresponds to this type
		/// or a bulk upsert if a database versions 26.0 or later.
		/// </summary>
		internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelVariable_BulkInsert]";


		/// <summary>
		/// The name (not including the leading at sign ("@")) of the table-valued parameter used in the
		/// <see cref="BulkInsertStoredProcedureName"/> stored procedure or any custom Estimating stored procedure that
		/// implements an upsert for this table.
		/// </summary>
		internal const string BulkUpsertTableParameterName = "InputTable";

		/// <summary>
		/// The maximum length of the Name column.
		/// </summary>
		internal const int MaximumNameLength = 70;

		/// <summary>
		/// The maximum length of the Default column.
		/// </summary>
		internal const int MaximumDefaultLength = 420;

		/// <summary>
		/// The name of the EstimateId column for the ModelVariable table.
		/// </summary>
		/// <remarks>
		/// The convention is that the only column in a child table that references its parent is the parent's integer
		/// identifier column. Therefore, in this case the name of the column in the ModelVariable table that
		/// references a parent Estimate is the name of that entity's integer identifier column.
		/// </remarks>
		internal const string EstimateIdColumnName = "EstimateId";

		/// <summary>
		/// The name of the ModelVariableId column.
		/// </summary>
		internal const string ModelVariableIdColumnName = "ModelVariableId";

		/// <summary>
		/// The name of the ModelId column for the ModelVariable table.
		/// </summary>
		/// <remarks>
		/// The convention is that the only column in a child table that references its parent is the parent's integer
		/// identifier column. Therefore, in this case the name of the column in the ModelVariable table that
		/// references a parent Model is the name of that entity's integer identifier column.
		/// </remarks>
		internal const string ModelIdColumnName = "ModelId";

		/// <summary>
		/// The name of the ModelLineId column for the ModelVariable table.
		/// </summary>
		/// <remarks>
		/// The convention is that the only column in a child table that references its parent is the parent's integer
		/// identifier column. Therefore, in this case the name of the column in the ModelVariable table that
		/// references a parent ModelLine is the name of that entity's integer identifier column.
		/// </remarks>
		internal const string ModelLineIdColumnName = "ModelLineId";

		/// <summary>
		/// The name of the Name column.
		/// </summary>
		internal const string NameColumnName = "Name";

		/// <summary>
		/// The name of the IsQuantity column.
		/// </summary>
		internal const string IsQuantityColumnName = "IsQuantity";

		/// <summary>
		/// The name of the ShowVariable column.
		/// </summary>
		internal const string ShowVariableColumnName = "ShowVariable";

		/// <summary>
		/// The name of the IsDefaultAFormula column.
		/// </summary>
		internal const string IsDefaultAFormulaColumnName = "IsDefaultAFormula";

		/// <summary>
		/// The name of the Default column.
		/// </summary>
		internal const string DefaultColumnName = "Default";

		/// <summary>
		/// The name of the EditSequence column.
		/// </summary>
		internal const string EditSequenceColumnName = "EditSequence";

		/// <summary>
		/// The value of the persisted Id column.
		/// </summary>
		internal long Id;

		/// <summary>
		/// The value of the persisted ModelId column.
		/// </summary>
		internal int ModelId;

		/// <summary>
		/// The value of the persisted ModelLineId column.
		/// </summary>
		internal int ModelLineId;

		/// <summary>
		/// The value of the persisted Name column.
		/// </summary>
		internal string Name = string.Empty;

		/// <summary>
		/// The value of the persisted IsQuantity column.
		/// </summary>
		internal bool IsQuantity;

		/// <summary>
		/// The value of the persisted ShowVariable column.
		/// </summary>
		internal bool ShowVariable;

		/// <summary>
		/// The value of the persisted IsDefaultAFormula column.
		/// </summary>
		internal bool IsDefaultAFormula;

		/// <summary>
		/// The value of the persisted Default column.
		/// </summary>
		internal string Default = string.Empty;

		/// <summary>
		/// The value of the persisted EditSequence column.
		/// </summary>
		internal int EditSequence;

		/// <summary>
		/// Reads the row at the current position of the specified data record and returns a new instance from the current
		/// state of the row.
		/// </summary>
		/// <param name="reader">
		/// The record to read.
		/// </param>
		/// 
		/// <remarks>
		/// Use the "EstimateDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal static ModelVariableValues EstimateDBRead(IDataRecord reader)
		{
			return new ModelVariableValues()
			{
				Id = reader.GetInt64(0),
				ModelId = reader.GetInt32(1),
				ModelLineId = reader.GetInt32(2),
				Name = reader.GetString(3).TrimEnd(Array.Empty<char>()),
				IsQuantity = reader.GetBoolean(4),
				ShowVariable = reader.GetBoolean(5),
				IsDefaultAFormula = reader.GetBoolean(6),
				Default = reader.GetString(7).TrimEnd(Array.Empty<char>()),
				EditSequence = reader.GetInt32(8)
			};
		}

		/// <summary>
		/// Reads the row at the current position of the specified data record and returns a new instance from the current
		/// state of the row.
		/// </summary>
		/// <param name="reader">
		/// The record to read.
		/// </param>
		/// 
		/// <remarks>
		/// Use the "StandardDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal static ModelVariableValues StandardDBRead(IDataRecord reader)
		{
			return new ModelVariableValues()
			{
				Id = reader.GetInt64(0),
				ModelId = reader.GetInt32(1),
				ModelLineId = reader.GetInt32(2),
				Name = reader.GetString(3).TrimEnd(Array.Empty<char>()),
				IsQuantity = reader.GetBoolean(4),
				ShowVariable = reader.GetBoolean(5),
				IsDefaultAFormula = reader.GetBoolean(6),
				Default = reader.GetString(7).TrimEnd(Array.Empty<char>()),
				EditSequence = reader.GetInt32(8)
			};
		}


		/// <summary>
		/// Creates a new collection of parameters for use with either an "Insert" or "Update" query or stored procedure.
		/// </summary>
		/// <param name="isInsert">
		/// Indicates if the parameters are for an insert or an update.
		/// </param>
		/// 
		/// <returns>
		/// The parameters to be used as inputs for the query or stored procedure.
		/// </returns>
		/// 
		/// <remarks>
		/// Use the "EstimateDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var result = new List<DbParameter>(11);

			// ID is only added as a parameter for updates. For inserts, ID is intentionally not added to the parameter collection
			// because its value is "identity".
			if(!isInsert)
			{
				result.Add(ParameterHelper.CreateParameter(ModelVariableIdColumnName, this.Id));
			}

			result.Add(ParameterHelper.CreateParameter(ModelIdColumnName, this.ModelId));
			result.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, this.ModelLineId));
			result.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, ModelVariableValues.MaximumNameLength));
			result.Add(ParameterHelper.CreateParameter(IsQuantityColumnName, this.IsQuantity));
			result.Add(ParameterHelper.CreateParameter(ShowVariableColumnName, this.ShowVariable));
			result.Add(ParameterHelper.CreateParameter(IsDefaultAFormulaColumnName, this.IsDefaultAFormula));
			result.Add(ParameterHelper.CreateParameter(DefaultColumnName, this.Default, ModelVariableValues.MaximumDefaultLength));
			result.Add(ParameterHelper.CreateParameter(EditSequenceColumnName, this.EditSequence));

			return result;
		}

		/// <summary>
		/// Creates a new collection of parameters for use with either an "Insert" or "Update" query or stored procedure.
		/// </summary>
		/// <param name="isInsert">
		/// Indicates if the parameters are for an insert or an update.
		/// </param>
		/// 
		/// <returns>
		/// The parameters to be used as inputs for the query or stored procedure.
		/// </returns>
		/// 
		/// <remarks>
		/// Use the "StandardDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			var result = new List<DbParameter>(11);

			// ID is only added as a parameter for updates. For inserts, ID is intentionally not added to the parameter collection
			// because its value is "identity".
			if(!isInsert)
			{
				result.Add(ParameterHelper.CreateParameter(ModelVariableIdColumnName, this.Id));
			}

			result.Add(ParameterHelper.CreateParameter(ModelIdColumnName, this.ModelId));
			result.Add(ParameterHelper.CreateParameter(ModelLineIdColumnName, this.ModelLineId));
			result.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, ModelVariableValues.MaximumNameLength));
			result.Add(ParameterHelper.CreateParameter(IsQuantityColumnName, this.IsQuantity));
			result.Add(ParameterHelper.CreateParameter(ShowVariableColumnName, this.ShowVariable));
			result.Add(ParameterHelper.CreateParameter(IsDefaultAFormulaColumnName, this.IsDefaultAFormula));
			result.Add(ParameterHelper.CreateParameter(DefaultColumnName, this.Default, ModelVariableValues.MaximumDefaultLength));
			result.Add(ParameterHelper.CreateParameter(EditSequenceColumnName, this.EditSequence));

			return result;
		}

		/// <summary>
		/// Returns a new instance with the property and field values from the current instance.
		/// </summary>
		/// 
		/// <remarks>
		/// No deep copy of values is performed. Therefore, any values that are of type <see cref="Object"/> will not have
		/// their underlying data copied, just the reference itself. As many values as possible are implemented as value
		/// types to avoid this situation.
		/// </remarks>
		internal ModelVariableValues ShallowCopy()
		{
			return (ModelVariableValues) this.MemberwiseClone();
		}

		/// <summary>
		/// Returns a collection of columns to be used in a table-valued parameter (e.g., when bulk updating or inserting).
		/// </summary>
		/// 
		/// <returns>
		/// A collection of columns that matches the structure of and is compatible with the user-defined table type in the
		/// database that is expected ot be used as such a parameter.
		/// </returns>
		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ModelVariableIdColumnName, typeof(Int64))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ModelIdColumnName, typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ModelLineIdColumnName, typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(NameColumnName, typeof(String))
				{
					AllowDBNull = false,
					MaxLength = ModelVariableValues.MaximumNameLength
				},
				new DataColumn(IsQuantityColumnName, typeof(Boolean))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ShowVariableColumnName, typeof(Boolean))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsDefaultAFormulaColumnName, typeof(Boolean))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(DefaultColumnName, typeof(String))
				{
					AllowDBNull = false,
					MaxLength = ModelVariableValues.MaximumDefaultLength
				},
				new DataColumn(EditSequenceColumnName, typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				}
			};
		}

		/// <summary>
		/// Returns a collection of columns to be used in a table-valued parameter (e.g., when bulk updating or inserting).
		/// </summary>
		/// 
		/// <returns>
		/// A collection of columns that matches the structure of and is compatible with the user-defined table type in the
		/// database that is expected ot be used as such a parameter.
		/// </returns>
		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new DataColumn[]
			{
				new DataColumn("RowId", typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ModelVariableIdColumnName, typeof(Int64))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ModelIdColumnName, typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ModelLineIdColumnName, typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(NameColumnName, typeof(String))
				{
					AllowDBNull = false,
					MaxLength = ModelVariableValues.MaximumNameLength
				},
				new DataColumn(IsQuantityColumnName, typeof(Boolean))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(ShowVariableColumnName, typeof(Boolean))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(IsDefaultAFormulaColumnName, typeof(Boolean))
				{
					AllowDBNull = false,
					MaxLength = -1
				},
				new DataColumn(DefaultColumnName, typeof(String))
				{
					AllowDBNull = false,
					MaxLength = ModelVariableValues.MaximumDefaultLength
				},
				new DataColumn(EditSequenceColumnName, typeof(Int32))
				{
					AllowDBNull = false,
					MaxLength = -1
				}
			};
		}

		/// <summary>
		/// Creates and adds a new row to the specified row collection that is representative of the values in this instance.
		/// Values are added ordered according to the underlying database columns, not the order of any properties defined
		/// in this type.
		/// </summary>
		/// <param name="rowId">
		/// The Id to use for identifying the row when processing bulk update responses.
		/// </param>
		/// <param name="rows">
		/// The collection of rows to which a new row should be added.
		/// </param>
		/// 
		/// <remarks>
		/// Use the "EstimateDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal void EstimateDBAddTableValuedParameterRow(Int32 rowId, DataRowCollection rows)
		{
			rows.Add(
				new Object[]
				{
					rowId,
					this.Id,
					this.ModelId,
					this.ModelLineId,
					this.Name,
					this.IsQuantity,
					this.ShowVariable,
					this.IsDefaultAFormula,
					this.Default,
					this.EditSequence
				});
		}

		/// <summary>
		/// Creates and adds a new row to the specified row collection that is representative of the values in this instance.
		/// Values are added ordered according to the underlying database columns, not the order of any properties defined
		/// in this type.
		/// </summary>
		/// <param name="rowId">
		/// The Id to use for identifying the row when processing bulk update responses.
		/// </param>
		/// <param name="rows">
		/// The collection of rows to which a new row should be added.
		/// </param>
		/// 
		/// <remarks>
		/// Use the "StandardDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal void StandardDBAddTableValuedParameterRow(Int32 rowId, DataRowCollection rows)
		{
			rows.Add(
				new Object[]
				{
					rowId,
					this.Id,
					this.ModelId,
					this.ModelLineId,
					this.Name,
					this.IsQuantity,
					this.ShowVariable,
					this.IsDefaultAFormula,
					this.Default,
					this.EditSequence
				});
		}

		/// <summary>
		/// Indicates if all values from this instance are equal to the corresponding values from another instance.
		/// </summary>
		/// <param name="other">
		/// The instance to compare.
		/// </param>
		/// 
		/// <returns>
		/// true if all values in this instance are equal to their corresponding values in the other
		/// instance; otherwise, false.
		/// </returns>
		/// 
		/// <remarks>
		/// The comparison is to the granularity of the .NET type from which the database type is mapped, but this generally
		/// aligns directly with the underlying typed .NET data reader's GetX methods so it's pretty precise.
		/// </remarks>
		internal bool ValuesEqual(ModelVariableValues other)
		{
			if(ReferenceEquals(this, other))
			{
				return true;
			}
		
			if((other == null) ||
				(this.Id != other.Id) ||
				(this.ModelId != other.ModelId) ||
				(this.ModelLineId != other.ModelLineId) ||
				(this.Name != other.Name) ||
				(this.IsQuantity != other.IsQuantity) ||
				(this.ShowVariable != other.ShowVariable) ||
				(this.IsDefaultAFormula != other.IsDefaultAFormula) ||
				(this.Default != other.Default) ||
				(this.EditSequence != other.EditSequence))
			{
				return false;
			}
		
			return true;
		}
	}
}
