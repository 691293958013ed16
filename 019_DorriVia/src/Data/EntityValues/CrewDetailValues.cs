using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
// ReSharper disable UnusedMember.Global
// ReSharper disable InconsistentNaming
// ReSharper disable MethodOverloadWithOptionalParameter


namespace DorriVia.Data.EntityValues
{
	/// <summary>
	/// The <see cref="CrewDetailValues" /> class represents a collection 
	/// of values that can be used to insert, update, and retrieve information
	/// related to a CrewDetail.
	/// </summary>
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class CrewDetailValues
	{
		#region Constants

		/// <summary>
		/// The name of the database table that this object represents.
		/// </summary>
		internal const string TableName = "CrewDetail";

		internal const string BulkUpdateStoredProcedureName = "[dbo].[est_CrewDetail_BulkUpdate]";

		internal const string BulkInsertStoredProcedureName = "[dbo].[est_CrewDetail_BulkInsert]";

		internal const string BulkUpsertTableParameterName = "InputTable";

		/// <summary>
		/// The name of the Id database column.
		/// </summary>
		internal const string CrewDetailIdColumnName = "CrewDetailId";
		
		/// <summary>
		/// The name of the CrewId database column.
		/// </summary>
		internal const string CrewIdColumnName = "CrewId";

		/// <summary>
		/// The name of the CrewResourceId database column.
		/// </summary>
		internal const string CrewResourceIdColumnName = "CrewResourceId";

		/// <summary>
		/// The name of the Quantity database column.
		/// </summary>
		internal const string QuantityColumnName = "Quantity";

		internal const string EstimateIdColumnName = "EstimateId";

		internal const string EstimateDBSelectEstimateIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [EstimateId] = @EstimateId ";

		internal const string EstimateDBSelectEstimateIdCrewDetailIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [CrewDetailId] = @CrewDetailId ";

		internal const string EstimateDBSelectEstimateIdCrewIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [CrewId] = @CrewId ";

		internal const string EstimateDBSelectEstimateIdCrewIdCrewResourceIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [EstimateId] = @EstimateId
    AND [CrewId] = @CrewId
    AND [CrewResourceId] = @CrewResourceId ";

		internal const string EstimateDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CrewDetail] WHERE [EstimateId] = @EstimateId";

		internal const string StandardDBSelectStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail] ";

		internal const string StandardDBSelectCrewDetailIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [CrewDetailId] = @CrewDetailId ";

		internal const string StandardDBSelectCrewIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [CrewId] = @CrewId ";

		internal const string StandardDBSelectCrewIdCrewResourceIdStatement =
@"
SELECT
    [CrewDetailId],
    [CrewId],
    [CrewResourceId],
    [Quantity]
FROM
    [dbo].[CrewDetail]
WHERE
    [CrewId] = @CrewId
    AND [CrewResourceId] = @CrewResourceId ";

		internal const string StandardDBSelectTableCountStatement = "SELECT COUNT(*) FROM [dbo].[CrewDetail]";

		#endregion

		#region Database Reading Methods

		internal static CrewDetailValues EstimateDBRead(IDataRecord reader)
		{
			var values = new CrewDetailValues();
			values.Id = reader.GetInt32(0);
			values.CrewId = reader.GetInt32(1);
			values.CrewResourceId = reader.GetInt32(2);
			values.Quantity = reader.GetDouble(3);

			return values;
		}

		internal static CrewDetailValues StandardDBRead(IDataRecord reader)
		{
			var values = new CrewDetailValues();
			values.Id = reader.GetInt32(0);
			values.CrewId = reader.GetInt32(1);
			values.CrewResourceId = reader.GetInt32(2);
			values.Quantity = reader.GetDouble(3);

			return values;
		}
		#endregion

		#region Member Variables

		/// <summary>
		/// Gets the Id value.
		/// </summary>
		internal int Id;

		/// <summary>
		/// Gets the CrewId value.
		/// </summary>
		internal int CrewId;

		/// <summary>
		/// Gets the CrewResourceId value.
		/// </summary>
		internal int CrewResourceId;

		/// <summary>
		/// Gets the Quantity value.
		/// </summary>
		internal double Quantity;

		#endregion

		#region Database Insert/Update Methods

		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters( bool isInsert )
		{
			var parameters = new List<DbParameter>( 6 );
			
			if ( !isInsert )
			{
				parameters.Add( ParameterHelper.CreateParameter( CrewDetailIdColumnName, Id ) );
			}

			parameters.Add( ParameterHelper.CreateParameter( CrewIdColumnName, CrewId ) );


			parameters.Add( ParameterHelper.CreateParameter( CrewResourceIdColumnName, CrewResourceId ) );


			parameters.Add( ParameterHelper.CreateParameter( QuantityColumnName, Quantity ) );



			return parameters;
		}

		internal List<DbParameter> StandardDBCreateInsertUpdateParameters( bool isInsert )
		{
			var parameters = new List<DbParameter>( 6 );
			
			if ( !isInsert )
			{
				parameters.Add( ParameterHelper.CreateParameter( CrewDetailIdColumnName, Id ) );
			}

			parameters.Add( ParameterHelper.CreateParameter( CrewIdColumnName, CrewId ) );


			parameters.Add( ParameterHelper.CreateParameter( CrewResourceIdColumnName, CrewResourceId ) );


			parameters.Add( ParameterHelper.CreateParameter( QuantityColumnName, Quantity ) );



			return parameters;
		}


		#endregion

		#region Database Bulk Insert/Update Methods

		internal CrewDetailValues ShallowCopy()
		{
			return (CrewDetailValues) MemberwiseClone();
		}

		internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
		{
			return new[]
			{
				new DataColumn( "RowId", typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( CrewDetailIdColumnName, typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( CrewIdColumnName, typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( CrewResourceIdColumnName, typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( QuantityColumnName, typeof( double ) ) {AllowDBNull = false, MaxLength = -1},

			};
		}

		internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
		{
			return new[]
			{
				new DataColumn( "RowId", typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( CrewDetailIdColumnName, typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( CrewIdColumnName, typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( CrewResourceIdColumnName, typeof( int ) ) {AllowDBNull = false, MaxLength = -1},

				new DataColumn( QuantityColumnName, typeof( double ) ) {AllowDBNull = false, MaxLength = -1},

			};
		}

		internal void EstimateDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
		{
			rows.Add( rowId, Id, CrewId, CrewResourceId, Quantity );
		}

		internal void StandardDBAddTableValuedParameterRow( int rowId, DataRowCollection rows )
		{
			rows.Add( rowId, Id, CrewId, CrewResourceId, Quantity );
		}
		#endregion

		#region Shared Methods
		/// <summary>
		/// Returns <see langword="true" /> if this  
		/// <see cref="CrewDetailValues" /> instance is equal to 
		/// the <paramref name="other" /> 
		/// <see cref="CrewDetailValues" /> instance.
		/// </summary>
		/// <param name="other">
		/// The other <see cref="CrewDetailValues" /> instance.
		/// </param>
		/// <returns>
		/// Returns <see langword="true" /> if this  
		/// <see cref="CrewDetailValues" /> instance is equal to 
		/// the <paramref name="other" /> 
		/// <see cref="CrewDetailValues" /> instance.
		/// </returns>
		internal bool ValuesEqual(CrewDetailValues other)
		{
			return
				ReferenceEquals( this, other ) ||
				(
					other != null &&
					Id == other.Id &&
					CrewId == other.CrewId &&
					CrewResourceId == other.CrewResourceId &&
					Quantity.Equals(other.Quantity)
				);
		}
		#endregion
	}
}
