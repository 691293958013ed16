#region Using Directives &lt;auto-generated&gt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;

#endregion

namespace DorriVia.Data.EntityValues
{
[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class FeatureValues
	{
		#region Constants
		internal const string TableName = "Feature";

		internal const int MaximumNameLength = 450;

		internal const string IDColumnName = "ID";
		internal const string GlobalRowIdentifierColumnName = "GlobalRowIdentifier";
		internal const string RowVersionColumnName = "RowVersion";
		internal const string NameColumnName = "Name";
		internal const string DescriptionColumnName = "Description";
		internal const string ParentFeatureIDColumnName = "ParentFeatureID";
		internal const string HiddenColumnName = "Hidden";
		internal const string InforceColumnName = "Inforce";
		internal const string OverrideColumnName = "Override";
		internal const string PermissionsColumnName = "Permissions";
		#endregion

		#region Fields
		internal Guid ID;
		internal Guid GlobalRowIdentifier;
		internal byte[] RowVersion;
		internal string Name = String.Empty;
		internal string Description = String.Empty;
		internal Guid ParentFeatureID;
		internal bool Hidden;
		internal bool Inforce;
		internal bool Override;
		internal Int64 Permissions;
		#endregion

		#region Database Methods
		internal static FeatureValues EstimateDBRead(System.Data.IDataRecord reader)
		{
			var result = new FeatureValues();

			// Column 0
			result.ID = reader.GetGuid(0);

			// Column 1
			result.GlobalRowIdentifier = reader.GetGuid(1);

			// Column 2
			if (reader.IsDBNull(2) == false)
			{
				var sqlBinary = ((System.Data.SqlClient.SqlDataReader)reader).GetSqlBinary(2);
				result.RowVersion = sqlBinary.IsNull ? null : sqlBinary.Value;
			}

			// Column 3
			result.Name = reader.GetString(3).TrimEnd();

			// Column 4
			if (reader.IsDBNull(4) == false)
				result.Description = reader.GetString(4).TrimEnd();

			// Column 5
			if (reader.IsDBNull(5) == false)
				result.ParentFeatureID = reader.GetGuid(5);

			// Column 6
			result.Hidden = reader.GetBoolean(6);

			// Column 7
			result.Inforce = reader.GetBoolean(7);

			// Column 8
			result.Override = reader.GetBoolean(8);

			// Column 9
			result.Permissions = reader.GetInt64(9);

			return result;
		}
		#endregion

		#region Database Methods
		internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
		{
			return new List<DbParameter>(11)
			{
				ParameterHelper.CreateParameter(IDColumnName, ID),
				ParameterHelper.CreateParameter(GlobalRowIdentifierColumnName, GlobalRowIdentifier),
				ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength),
				ParameterHelper.CreateNullableParameter(DescriptionColumnName, Description, -1),
				ParameterHelper.CreateNullableParameter(ParentFeatureIDColumnName, ParentFeatureID),
				ParameterHelper.CreateParameter(HiddenColumnName, Hidden),
				ParameterHelper.CreateParameter(InforceColumnName, Inforce),
				ParameterHelper.CreateParameter(OverrideColumnName, Override),
				ParameterHelper.CreateParameter(PermissionsColumnName, Permissions)
			};
		}
		#endregion

		#region Helper Methods
		internal FeatureValues ShallowCopy()
		{
			return (FeatureValues)MemberwiseClone();
		}
		#endregion

		#region Equality Methods
		internal bool ValuesEqual(FeatureValues other)
		{
			return (ReferenceEquals(this, other) ||
				(other != null &&
				(ID == other.ID) &&
				(GlobalRowIdentifier == other.GlobalRowIdentifier) &&
				(((RowVersion ?? Array.Empty<byte>()).SequenceEqual(other.RowVersion ?? Array.Empty<byte>()))) &&
				(Name == other.Name) &&
				(Description == other.Description) &&
				(ParentFeatureID == other.ParentFeatureID) &&
				(Hidden == other.Hidden) &&
				(Inforce == other.Inforce) &&
				(Override == other.Override) &&
				(Permissions == other.Permissions)));
		}
		#endregion
	}
}
