namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class MaterialClassValues
    {
        internal const string TableName = "MaterialClass";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_MaterialClass_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_MaterialClass_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumNameLength = 50;
        internal const int MaximumVendorNameLength = 100;

        internal const string MaterialClassIdColumnName = "MaterialClassId";
        internal const string NameColumnName = "Name";
        internal const string VendorCompanyIdColumnName = "VendorCompanyId";
        internal const string VendorNameColumnName = "VendorName";
        internal const string NoteColumnName = "Note";
        internal const string EstimateIdColumnName = "EstimateId";

#pragma warning disable SA1118 // Parameter should not span multiple lines
#pragma warning disable SA1500 // Braces for multi-line statements should not share line
#pragma warning disable

        internal const string EstimateDBSelectEstimateIdStatement =
@"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [EstimateId] = @EstimateId ";
        internal const string EstimateDBSelectEstimateIdMaterialClassIdStatement =
@"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [EstimateId] = @EstimateId
    AND [MaterialClassId] = @MaterialClassId ";
        internal const string EstimateDBSelectEstimateIdNameStatement =
@"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [EstimateId] = @EstimateId
    AND [Name] = @Name ";
        internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[MaterialClass] WHERE [EstimateId] = @EstimateId";

        internal const string StandardDBSelectStatement =
@"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass] ";
        internal const string StandardDBSelectMaterialClassIdStatement =
@"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [MaterialClassId] = @MaterialClassId ";
        internal const string StandardDBSelectNameStatement =
@"
SELECT
    [MaterialClassId],
    [Name],
    [VendorCompanyId],
    [VendorName],
    [Note]
FROM
    [dbo].[MaterialClass]
WHERE
    [Name] = @Name ";
        internal const string StandardDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[MaterialClass]";

#pragma warning restore
#pragma warning restore SA1500 // Braces for multi-line statements should not share line
#pragma warning restore SA1118 // Parameter should not span multiple lines

        internal int Id;
        internal string Name = string.Empty;
        internal System.Guid VendorCompanyId;
        internal string VendorName = string.Empty;
        internal string Note = string.Empty;

        internal static MaterialClassValues EstimateDBRead(System.Data.IDataRecord reader)
        {
            MaterialClassValues materialClass = new MaterialClassValues();

            materialClass.Id = reader.GetInt32(0);
            materialClass.Name = reader.GetString(1).TrimEnd();
            if (!reader.IsDBNull(2))
            {
                materialClass.VendorCompanyId = reader.GetGuid(2);
            }
            materialClass.VendorName = reader.GetString(3).TrimEnd();
            materialClass.Note = reader.GetString(4).TrimEnd();

            return materialClass;
        }

        internal static MaterialClassValues StandardDBRead(System.Data.IDataRecord reader)
        {
            MaterialClassValues materialClass = new MaterialClassValues();

            materialClass.Id = reader.GetInt32(0);
            materialClass.Name = reader.GetString(1).TrimEnd();
            if (!reader.IsDBNull(2))
            {
                materialClass.VendorCompanyId = reader.GetGuid(2);
            }
            materialClass.VendorName = reader.GetString(3).TrimEnd();
            materialClass.Note = reader.GetString(4).TrimEnd();

            return materialClass;
        }

        internal System.Collections.Generic.List<System.Data.Common.DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            System.Collections.Generic.List<System.Data.Common.DbParameter> parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(7);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(MaterialClassIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(VendorCompanyIdColumnName, VendorCompanyId));
            parameters.Add(ParameterHelper.CreateParameter(VendorNameColumnName, VendorName, MaximumVendorNameLength));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));

            return parameters;
        }

        internal System.Collections.Generic.List<System.Data.Common.DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            System.Collections.Generic.List<System.Data.Common.DbParameter> parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>(7);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(MaterialClassIdColumnName, Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(VendorCompanyIdColumnName, VendorCompanyId));
            parameters.Add(ParameterHelper.CreateParameter(VendorNameColumnName, VendorName, MaximumVendorNameLength));
            parameters.Add(ParameterHelper.CreateParameter(NoteColumnName, Note, -1));

            return parameters;
        }

        internal MaterialClassValues ShallowCopy()
        {
            return (MaterialClassValues)MemberwiseClone();
        }

        internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new System.Data.DataColumn[] {
                new System.Data.DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1},
                new System.Data.DataColumn(MaterialClassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1},
                new System.Data.DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength},
                new System.Data.DataColumn(VendorCompanyIdColumnName, typeof(System.Guid)) { AllowDBNull = true, MaxLength = -1},
                new System.Data.DataColumn(VendorNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumVendorNameLength},
                new System.Data.DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1},
            };
        }

        internal static System.Data.DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new System.Data.DataColumn[] {
                new System.Data.DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1},
                new System.Data.DataColumn(MaterialClassIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1},
                new System.Data.DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength},
                new System.Data.DataColumn(VendorCompanyIdColumnName, typeof(System.Guid)) { AllowDBNull = true, MaxLength = -1},
                new System.Data.DataColumn(VendorNameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumVendorNameLength},
                new System.Data.DataColumn(NoteColumnName, typeof(string)) { AllowDBNull = false, MaxLength = -1},
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
        {
            rows.Add(
                rowId,
                this.Id,
                this.Name,
                ParameterHelper.GetNullableRowParameter(this.VendorCompanyId),
                this.VendorName,
                this.Note);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, System.Data.DataRowCollection rows)
        {
            rows.Add(
                rowId,
                this.Id,
                this.Name,
                ParameterHelper.GetNullableRowParameter(this.VendorCompanyId),
                this.VendorName,
                this.Note);
        }

        internal bool ValuesEqual(MaterialClassValues other)
        {
            return (this == other)
                || (other != null
                    && this.Id == other.Id
                    && this.Name == other.Name
                    && this.VendorCompanyId == other.VendorCompanyId
                    && this.VendorName == other.VendorName
                    && this.Note == other.Note);
        }
    }
}
