namespace DorriVia.Data.EntityValues
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;

    /// <summary>
    /// Represents the values of a single ModelLineImage database record.
    /// </summary>
    [GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class ModelLineImageValues
    {
        internal const string TableName = "ModelLineImage";
        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ModelLineImage_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_ModelLineImage_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";
        internal const int MaximumNameLength = 260;
        internal const string ModelLineImageIdColumnName = "ModelLineImageId";
        internal const string NameColumnName = "Name";
        internal const string ImageDataColumnName = "ImageData";
        internal const string InsertedAtColumnName = "InsertedAt";
        internal const string EstimateIdColumnName = "EstimateId";
        internal int Id;
        internal string Name = string.Empty;
        internal byte[] ImageData;
        internal DateTime InsertedAt;

        internal static ModelLineImageValues EstimateDBRead(IDataRecord reader)
        {
            var values = new ModelLineImageValues();

            values.Id = reader.GetInt32(0);
            values.Name = reader.GetString(1).TrimEnd();
            values.ImageData = !reader.IsDBNull(2) ? ((System.Data.SqlClient.SqlDataReader)reader).GetSqlBinary(2).Value : null;
            values.InsertedAt = reader.GetDateTime(3);

            return values;
        }

        internal static ModelLineImageValues StandardDBRead(IDataRecord reader)
        {
            var values = new ModelLineImageValues();

            values.Id = reader.GetInt32(0);
            if (!reader.IsDBNull(1))
            {
                values.Name = reader.GetString(1).TrimEnd();
            }
            values.ImageData = !reader.IsDBNull(2) ? ((System.Data.SqlClient.SqlDataReader)reader).GetSqlBinary(2).Value : null;
            values.InsertedAt = reader.GetDateTime(3);

            return values;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            this.InsertedAt = this.InsertedAt == DateTime.MinValue ? DateTime.Now : this.InsertedAt;
            var parameters = new List<DbParameter>(6);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelLineImageIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(ImageDataColumnName, ImageData));
            parameters.Add(ParameterHelper.CreateParameter(InsertedAtColumnName, InsertedAt));

            return parameters;
        }

        internal List<DbParameter> StandardDBCreateInsertUpdateParameters(bool isInsert)
        {
            this.InsertedAt = this.InsertedAt == DateTime.MinValue ? DateTime.Now : this.InsertedAt;
            var parameters = new List<DbParameter>(6);

            if (!isInsert)
            {
                parameters.Add(ParameterHelper.CreateParameter(ModelLineImageIdColumnName, Id));
            }

            parameters.Add(ParameterHelper.CreateNullableParameter(NameColumnName, Name, MaximumNameLength));
            parameters.Add(ParameterHelper.CreateNullableParameter(ImageDataColumnName, ImageData));
            parameters.Add(ParameterHelper.CreateParameter(InsertedAtColumnName, InsertedAt));

            return parameters;
        }

        internal ModelLineImageValues ShallowCopy()
        {
            return (ModelLineImageValues)this.MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineImageIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = false, MaxLength = MaximumNameLength },
                new DataColumn(ImageDataColumnName, typeof(byte[])) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn(InsertedAtColumnName, typeof(DateTime)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal static DataColumn[] StandardDBCreateTableValuedParameterColumns()
        {
            return new[]
            {
                new DataColumn("RowId", typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ModelLineImageIdColumnName, typeof(int)) { AllowDBNull = false, MaxLength = -1 },
                new DataColumn(NameColumnName, typeof(string)) { AllowDBNull = true, MaxLength = MaximumNameLength },
                new DataColumn(ImageDataColumnName, typeof(byte[])) { AllowDBNull = true, MaxLength = -1 },
                new DataColumn(InsertedAtColumnName, typeof(DateTime)) { AllowDBNull = false, MaxLength = -1 }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                Name,
                ParameterHelper.GetNullableRowParameter(ImageData),
                InsertedAt);
        }

        internal void StandardDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(
                rowId,
                Id,
                ParameterHelper.GetNullableRowParameter(Name),
                ParameterHelper.GetNullableRowParameter(ImageData),
                InsertedAt);
        }

        internal bool ValuesEqual(ModelLineImageValues other)
        {
            return
                ReferenceEquals(this, other) ||
                (other != null &&
                Id == other.Id &&
                StringComparer.Ordinal.Equals(Name, other.Name) &&
                (ImageData ?? Array.Empty<byte>()).SequenceEqual(other.ImageData ?? Array.Empty<byte>()) &&
                InsertedAt == other.InsertedAt);
        }
    }
}
