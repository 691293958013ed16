namespace DorriVia.Data.EntityValues
{
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using System.Data;
	using System.Data.Common;
	using System.Linq;

	/// <summary>
	/// Represents a row in the Role database table.
	/// </summary>
	/// 
	/// <remarks>
	/// <para>
	/// Stores database-bound columns and functions for accessing and changing the persisted state of the Role table.
	/// </para>
	/// </remarks>
	[GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class RoleValues
	{
		/// <summary>
		/// The name of the database table that corresponds to this type.
		/// </summary>
		internal const string TableName = "Role";

		/// <summary>
		/// The maximum length of the Name column.
		/// </summary>
		internal const int MaximumNameLength = 128;

		/// <summary>
		/// The name of the ID column.
		/// </summary>
		internal const string IDColumnName = "ID";

		/// <summary>
		/// The name of the GlobalRowIdentifier column.
		/// </summary>
		internal const string GlobalRowIdentifierColumnName = "GlobalRowIdentifier";

		/// <summary>
		/// The name of the RowVersion column.
		/// </summary>
		internal const string RowVersionColumnName = "RowVersion";

		/// <summary>
		/// The name of the Name column.
		/// </summary>
		internal const string NameColumnName = "Name";

		/// <summary>
		/// The name of the Description column.
		/// </summary>
		internal const string DescriptionColumnName = "Description";

		/// <summary>
		/// The name of the Inforce column.
		/// </summary>
		internal const string InforceColumnName = "Inforce";

		/// <summary>
		/// The name of the Override column.
		/// </summary>
		internal const string OverrideColumnName = "Override";

		/// <summary>
		/// The name of the Hidden column.
		/// </summary>
		internal const string HiddenColumnName = "Hidden";

		/// <summary>
		/// The name of the Permissions column.
		/// </summary>
		internal const string PermissionsColumnName = "Permissions";

		/// <summary>
		/// The value of the persisted ID column.
		/// </summary>
		internal Guid ID;

		/// <summary>
		/// The value of the persisted GlobalRowIdentifier column.
		/// </summary>
		internal Guid GlobalRowIdentifier;

		/// <summary>
		/// The value of the persisted RowVersion column.
		/// </summary>
		internal byte[] RowVersion;

		/// <summary>
		/// The value of the persisted Name column.
		/// </summary>
		internal string Name = string.Empty;

		/// <summary>
		/// The value of the persisted Description column.
		/// </summary>
		internal string Description = string.Empty;

		/// <summary>
		/// The value of the persisted Inforce column.
		/// </summary>
		internal bool Inforce;

		/// <summary>
		/// The value of the persisted Override column.
		/// </summary>
		internal bool Override;

		/// <summary>
		/// The value of the persisted Hidden column.
		/// </summary>
		internal bool Hidden;

		/// <summary>
		/// The value of the persisted Permissions column.
		/// </summary>
		internal long Permissions;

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
		internal static RoleValues EstimateDBRead(IDataRecord reader)
		{
			var result = new RoleValues();
			result.ID = reader.GetGuid(0);
			result.GlobalRowIdentifier = reader.GetGuid(1);

			if(!reader.IsDBNull(2))
			{
				var sqlValue = ((System.Data.SqlClient.SqlDataReader)reader).GetSqlBinary(2);
				result.RowVersion = sqlValue.IsNull ? null : sqlValue.Value;
			}

			result.Name = reader.GetString(3).TrimEnd(Array.Empty<char>());

			if(!reader.IsDBNull(4))
			{
				result.Description = reader.GetString(4).TrimEnd(Array.Empty<char>());
			}

			result.Inforce = reader.GetBoolean(5);
			result.Override = reader.GetBoolean(6);
			result.Hidden = reader.GetBoolean(7);
			result.Permissions = reader.GetInt64(8);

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
			var result = new List<DbParameter>(10);

			result.Add(ParameterHelper.CreateParameter(IDColumnName, this.ID));
			result.Add(ParameterHelper.CreateParameter(GlobalRowIdentifierColumnName, this.GlobalRowIdentifier));
			result.Add(ParameterHelper.CreateParameter(NameColumnName, this.Name, RoleValues.MaximumNameLength));
			result.Add(ParameterHelper.CreateNullableParameter(DescriptionColumnName, this.Description, -1));
			result.Add(ParameterHelper.CreateParameter(InforceColumnName, this.Inforce));
			result.Add(ParameterHelper.CreateParameter(OverrideColumnName, this.Override));
			result.Add(ParameterHelper.CreateParameter(HiddenColumnName, this.Hidden));
			result.Add(ParameterHelper.CreateParameter(PermissionsColumnName, this.Permissions));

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
		internal RoleValues ShallowCopy()
		{
			return (RoleValues) this.MemberwiseClone();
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
		internal bool ValuesEqual(RoleValues other)
		{
			if(ReferenceEquals(this, other))
			{
				return true;
			}
		
			if((other == null) ||
				(this.ID != other.ID) ||
				(this.GlobalRowIdentifier != other.GlobalRowIdentifier) ||
				(this.Name != other.Name) ||
				(this.Description != other.Description) ||
				(this.Inforce != other.Inforce) ||
				(this.Override != other.Override) ||
				(this.Hidden != other.Hidden) ||
				(this.Permissions != other.Permissions))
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
