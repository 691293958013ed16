using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace DorriVia.Data.EntityValues
{
  [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
  internal sealed class ImageDataValues
  {
    internal const string TableName = "ImageData";

    internal const string BulkUpdateStoredProcedureName = "[dbo].[est_ImageData_BulkUpdate]";

    internal const string BulkInsertStoredProcedureName = "[dbo].[est_ImageData_BulkInsert]";

    internal const string BulkUpsertTableParameterName = "InputTable";

    internal const int MaximumNameLength = 80;

    internal const int MaximumFullPathLength = 260;

    internal const int MaximumHorzScaleLength = 40;

    internal const int MaximumVertScaleLength = 40;

    internal const int MaximumCountScaleLength = 40;

    internal const int MaximumScaleUnitsLength = 15;

    internal const int MaximumImageTypeLength = 20;

    internal const string ImageDataIdColumnName = "ImageDataId";

    internal const string NameColumnName = "Name";

    internal const string QuantityColumnName = "Quantity";

    internal const string UnitNameColumnName = "UnitName";

    internal const string FullPathColumnName = "FullPath";

    internal const string HorzScaleColumnName = "HorzScale";

    internal const string VertScaleColumnName = "VertScale";

    internal const string CountScaleColumnName = "CountScale";

    internal const string ScaleUnitsColumnName = "ScaleUnits";

    internal const string OstXmlColumnName = "OstXml";

    internal const string ImageTypeColumnName = "ImageType";

    internal const string EstimateIdColumnName = "EstimateId";

    internal int Id;

    internal string Name = string.Empty;

    internal double Quantity;

    internal string UnitName = string.Empty;

    internal string FullPath = string.Empty;

    internal string HorzScale = string.Empty;

    internal string VertScale = string.Empty;

    internal string CountScale = string.Empty;

    internal string ScaleUnits = string.Empty;

    internal string OstXml = string.Empty;

    internal string ImageType = string.Empty;

    internal static ImageDataValues EstimateDBRead(IDataRecord reader)
    {
      var values = new ImageDataValues();
      values.Id = reader.GetInt32(0);
      values.Name = reader.GetString(1).TrimEnd();
      values.Quantity = reader.GetDouble(2);
      if (!reader.IsDBNull(3))
      {
        values.UnitName = reader.GetString(3).TrimEnd();
      }
      values.FullPath = reader.GetString(4).TrimEnd();
      values.HorzScale = reader.GetString(5).TrimEnd();
      values.VertScale = reader.GetString(6).TrimEnd();
      values.CountScale = reader.GetString(7).TrimEnd();
      values.ScaleUnits = reader.GetString(8).TrimEnd();
      values.OstXml = reader.GetString(9).TrimEnd();
      values.ImageType = reader.GetString(10).TrimEnd();
      return values;
    }

    internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
    {
      var insertUpdateParameters = new List<DbParameter>(13);
      if (!isInsert)
      {
        insertUpdateParameters.Add(ParameterHelper.CreateParameter("ImageDataId", this.Id));
      }
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("Name", this.Name, ImageDataValues.MaximumNameLength));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("Quantity", this.Quantity));
      insertUpdateParameters.Add(ParameterHelper.CreateNullableParameter("UnitName", this.UnitName, 8));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("FullPath", this.FullPath, ImageDataValues.MaximumFullPathLength));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("HorzScale", this.HorzScale, ImageDataValues.MaximumHorzScaleLength));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("VertScale", this.VertScale, ImageDataValues.MaximumVertScaleLength));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("CountScale", this.CountScale, ImageDataValues.MaximumCountScaleLength));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("ScaleUnits", this.ScaleUnits, ImageDataValues.MaximumScaleUnitsLength));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("OstXml", this.OstXml, -1));
      insertUpdateParameters.Add(ParameterHelper.CreateParameter("ImageType", this.ImageType, ImageDataValues.MaximumImageTypeLength));
      return insertUpdateParameters;
    }

    internal ImageDataValues ShallowCopy()
    {
      return (ImageDataValues)this.MemberwiseClone();
    }

    internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
    {
      return new[] 
        {
          new DataColumn("RowId", typeof(int))
          {
            AllowDBNull = false,
            MaxLength = -1,
          },
          new DataColumn("ImageDataId", typeof(int))
          {
            AllowDBNull = false,
            MaxLength = -1,
          },
          new DataColumn("Name", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = MaximumNameLength,
          },
          new DataColumn("Quantity", typeof(double))
          {
            AllowDBNull = false,
            MaxLength = -1,
          },
          new DataColumn("UnitName", typeof(string))
          {
            AllowDBNull = true,
            MaxLength = 8,
          },
          new DataColumn("FullPath", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = MaximumFullPathLength,
          },
          new DataColumn("HorzScale", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = 40,
          },
          new DataColumn("VertScale", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = 40,
          },
          new DataColumn("CountScale", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = 40,
          },
          new DataColumn("ScaleUnits", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = MaximumScaleUnitsLength,
          },
          new DataColumn("OstXml", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = -1,
          },
          new DataColumn("ImageType", typeof(string))
          {
            AllowDBNull = false,
            MaxLength = MaximumImageTypeLength,
          },
        };
    }

    internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
    {
      rows.Add(new object[]
        {
          rowId,
          this.Id,
          this.Name,
          this.Quantity,
          ParameterHelper.GetNullableRowParameter(this.UnitName),
          this.FullPath,
          this.HorzScale,
          this.VertScale,
          this.CountScale,
          this.ScaleUnits,
          this.OstXml,
          this.ImageType,
        });
    }

    internal bool ValuesEqual(ImageDataValues other)
    {
      return object.ReferenceEquals(this, other)
        || (other != (object)null
        && this.Id == other.Id
        && this.Name == other.Name
        && this.Quantity.Equals(other.Quantity)
        && this.UnitName == other.UnitName
        && this.FullPath == other.FullPath
        && this.HorzScale == other.HorzScale
        && this.VertScale == other.VertScale
        && this.CountScale == other.CountScale
        && this.ScaleUnits == other.ScaleUnits
        && this.OstXml == other.OstXml
        && this.ImageType == other.ImageType);
    }
  }
}
