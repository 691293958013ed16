using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
	[System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
		internal sealed class _TotalsValues
		{	
			internal int Id;
			internal bool RequiresRecalculation;
			internal string Note = string.Empty;
			internal string TemplateName = string.Empty;
			internal int TemplateParentDataSourceId;
			
		
			internal const string TableName = "_Totals";
			internal const string IdColumnName = "Id";
			internal const string RequiresRecalculationColumnName = "RequiresRecalculation";
			internal const string NoteColumnName = "Note";
			internal const string TemplateNameColumnName = "TemplateName";
			internal const string TemplateParentDataSourceIdColumnName = "TemplateParentDataSourceId";
			internal const string EstimateIdColumnName = "EstimateId";
			
			#region EstimateDBRead

			internal static _TotalsValues EstimateDBRead(IDataRecord reader)
			{
				_TotalsValues values = new _TotalsValues();
				values.Id = reader.GetInt32(0);
				values.RequiresRecalculation = reader.GetBoolean(1);
				values.Note = (reader.GetString(2)).TrimEnd();
				values.TemplateName = (reader.GetString(3)).TrimEnd();
				if (!reader.IsDBNull(4))
				{
					values.TemplateParentDataSourceId = reader.GetInt32(4);
				}
				return values;
			}
			
			#endregion

			#region EstimateDBCreateInsertUpdateParameters

			internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
			{
				List<DbParameter> parameters = new List<DbParameter>(7);
				
				// Add values
				if (!isInsert)
				{
					parameters.Add(ParameterHelper.CreateParameter(IdColumnName, Id));
				}
				parameters.Add(ParameterHelper.CreateParameter(RequiresRecalculationColumnName, RequiresRecalculation));
				parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));
				parameters.Add(ParameterHelper.CreateParameter(TemplateNameColumnName, TemplateName, 100));
				parameters.Add(ParameterHelper.CreateNullableParameter(TemplateParentDataSourceIdColumnName, TemplateParentDataSourceId));
				
				return parameters;
			}

			#endregion

			#region ShallowCopy

			/// <summary>
			/// Creates a shallow copy of the values. No deep copies are made.
			/// </summary>
			internal _TotalsValues ShallowCopy()
			{
				return (_TotalsValues)MemberwiseClone();
			}

			#endregion


			#region ValuesEqual

			internal bool ValuesEqual(_TotalsValues other)
			{
				return (this == other
					|| (other != null
						&& Id == other.Id
						&& RequiresRecalculation == other.RequiresRecalculation
						&& Note == other.Note
						&& TemplateName == other.TemplateName
						&& TemplateParentDataSourceId == other.TemplateParentDataSourceId
					));
			}
			
			#endregion
		}
}
