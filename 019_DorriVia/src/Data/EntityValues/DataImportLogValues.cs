#region Using Directives &lt;auto-generated&gt;
using System;
using System.Collections.Generic;
using System.Data.Common;

#endregion

namespace DorriVia.Data.EntityValues
{
[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
	internal sealed class DataImportLogValues
	{
		#region Constants
		internal const string TableName = "DataImportLog";

		internal const int MaximumImportedByLength = 128;
		internal const int MaximumInputFilePathLength = 260;

		internal const string IdColumnName = "Id";
		internal const string UtcImportedOnColumnName = "UtcImportedOn";
		internal const string ImportedByColumnName = "ImportedBy";
		internal const string InputFilePathColumnName = "InputFilePath";
		internal const string ContentColumnName = "Content";
		#endregion

		#region Fields
		internal int Id;
		internal DateTime UtcImportedOn;
		internal string ImportedBy = String.Empty;
		internal string InputFilePath = String.Empty;
		internal string Content = String.Empty;
		#endregion

		#region Database Methods
		internal static DataImportLogValues StandardDBRead(System.Data.IDataRecord reader)
		{
			return new DataImportLogValues
			{
				// Column 0
				Id = reader.GetInt32(0),

				// Column 1
				UtcImportedOn = reader.GetDateTime(1),

				// Column 2
				ImportedBy = reader.GetString(2).TrimEnd(),

				// Column 3
				InputFilePath = reader.GetString(3).TrimEnd(),

				// Column 4
				Content = reader.GetString(4).TrimEnd()
			};
		}
		#endregion

		#region Database Methods
		internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
		{
			UtcImportedOn = (UtcImportedOn == DateTime.MinValue) ? DateTime.UtcNow : UtcImportedOn;

			List<DbParameter> parameters = new List<DbParameter>(7);

			if (isInsert == false)
				parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));

			parameters.Add(ParameterHelper.CreateParameter(UtcImportedOnColumnName, UtcImportedOn));
			parameters.Add(ParameterHelper.CreateParameter(ImportedByColumnName, ImportedBy, MaximumImportedByLength));
			parameters.Add(ParameterHelper.CreateParameter(InputFilePathColumnName, InputFilePath, MaximumInputFilePathLength));
			parameters.Add(ParameterHelper.CreateParameter(ContentColumnName, Content, -1));
			return parameters;
		}
		#endregion

		#region Helper Methods
		internal DataImportLogValues ShallowCopy()
		{
			return (DataImportLogValues)MemberwiseClone();
		}
		#endregion

		#region Equality Methods
		internal bool ValuesEqual(DataImportLogValues other)
		{
			return (ReferenceEquals(this, other) ||
				(other != null &&
				(Id == other.Id) &&
				(UtcImportedOn == other.UtcImportedOn) &&
				(ImportedBy == other.ImportedBy) &&
				(InputFilePath == other.InputFilePath) &&
				(Content == other.Content)));
		}
		#endregion
	}
}
