namespace DorriVia.Data.EntityValues
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using System.Data;
	using System.Data.Common;
	using System.Linq;

	/// <summary>
	/// Represents a row in the Role_Feature database table.
	/// </summary>
	/// 
	/// <remarks>
	/// <para>
	/// Stores database-bound columns and functions for accessing and changing the persisted state of the Role_Feature
	/// table.
	/// </para>
	/// </remarks>
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class Role_FeatureValues
	{
		/// <summary>
		/// The name of the database table that corresponds to this type.
		/// </summary>
		internal const string TableName = "Role_Feature";

		/// <summary>
		/// The name of the ID column.
		/// </summary>
		internal const string IDColumnName = "ID";

		/// <summary>
		/// The name of the RowVersion column.
		/// </summary>
		internal const string RowVersionColumnName = "RowVersion";

		/// <summary>
		/// The name of the RoleID column.
		/// </summary>
		internal const string RoleIDColumnName = "RoleID";

		/// <summary>
		/// The name of the FeatureID column.
		/// </summary>
		internal const string FeatureIDColumnName = "FeatureID";

		/// <summary>
		/// The name of the Permissions column.
		/// </summary>
		internal const string PermissionsColumnName = "Permissions";

		/// <summary>
		/// The name of the Inforce column.
		/// </summary>
		internal const string InforceColumnName = "Inforce";

		/// <summary>
		/// The name of the Override column.
		/// </summary>
		internal const string OverrideColumnName = "Override";

		/// <summary>
		/// The value of the persisted ID column.
		/// </summary>
		internal Guid ID;

		/// <summary>
		/// The value of the persisted RowVersion column.
		/// </summary>
		internal byte[] RowVersion;

		/// <summary>
		/// The value of the persisted RoleID column.
		/// </summary>
		internal Guid RoleID;

		/// <summary>
		/// The value of the persisted FeatureID column.
		/// </summary>
		internal Guid FeatureID;

		/// <summary>
		/// The value of the persisted Permissions column.
		/// </summary>
		internal long Permissions;

		/// <summary>
		/// The value of the persisted Inforce column.
		/// </summary>
		internal bool Inforce;

		/// <summary>
		/// The value of the persisted Override column.
		/// </summary>
		internal bool Override;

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
		internal static Role_FeatureValues EstimateDBRead(IDataRecord reader)
		{
			var result = new Role_FeatureValues();
			result.ID = reader.GetGuid(0);

			if(!reader.IsDBNull(1))
			{
				var sqlValue = ((System.Data.SqlClient.SqlDataReader)reader).GetSqlBinary(1);
				result.RowVersion = sqlValue.IsNull ? null : sqlValue.Value;
			}

			result.RoleID = reader.GetGuid(2);
			result.FeatureID = reader.GetGuid(3);
			result.Permissions = reader.GetInt64(4);
			result.Inforce = reader.GetBoolean(5);
			result.Override = reader.GetBoolean(6);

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
		/// Use the "EstimateDB" naming so as not to be confused with properties and methods that may be defined in business
		/// entities that represent values that are not database bound (e.g., calculated).
		/// </remarks>
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			var result = new List<DbParameter>(8);

			result.Add(ParameterHelper.CreateParameter(IDColumnName, this.ID));
			result.Add(ParameterHelper.CreateParameter(RoleIDColumnName, this.RoleID));
			result.Add(ParameterHelper.CreateParameter(FeatureIDColumnName, this.FeatureID));
			result.Add(ParameterHelper.CreateParameter(PermissionsColumnName, this.Permissions));
			result.Add(ParameterHelper.CreateParameter(InforceColumnName, this.Inforce));
			result.Add(ParameterHelper.CreateParameter(OverrideColumnName, this.Override));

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
		internal Role_FeatureValues ShallowCopy()
		{
			return (Role_FeatureValues) this.MemberwiseClone();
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
		internal bool ValuesEqual(Role_FeatureValues other)
		{
			if(ReferenceEquals(this, other))
			{
				return true;
			}
		
			if((other == null) ||
				(this.ID != other.ID) ||
				(this.RoleID != other.RoleID) ||
				(this.FeatureID != other.FeatureID) ||
				(this.Permissions != other.Permissions) ||
				(this.Inforce != other.Inforce) ||
				(this.Override != other.Override))
			{
				return false;
			}
		
			if(!(this.RowVersion ?? Array.Empty<byte>()).SequenceEqual((other.RowVersion ?? Array.Empty<byte>())))
			{
				return false;
			}

			return true;
		}
	}
}
