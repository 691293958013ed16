// Stand-in for Autodesk.Navisworks.Api.Takeoff: the document's takeoff tables TK_ItemGroup, TK_Item and TK_Object (ID, Parent, Name, WBS, Status, ModelItemId), whose "<Name>_Value" / "<Name>_OriginalValue" columns are the takeoff variables.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Navisworks.Api.Data;
using Autodesk.Navisworks.Api.DocumentParts;

namespace Autodesk.Navisworks.Api.Takeoff
{
    public class DocumentTakeoff
    {
        private readonly Document document;

        internal DocumentTakeoff(Document document)
        {
            this.document = document;
            Objects = new TakeoffTable(this, "TK_Object");
            Items = new TakeoffTable(this, "TK_Item");
            ItemGroups = new TakeoffTable(this, "TK_ItemGroup");
        }

        public DocumentDatabase Database => document.Database;
        public TakeoffTable Objects { get; }
        public TakeoffTable Items { get; }
        public TakeoffTable ItemGroups { get; }
        public TakeoffSelection CurrentSelection { get; } = new TakeoffSelection();
        public bool HasDatabaseInitialized => !string.IsNullOrEmpty(document.FileName);

        // Takeoff is set up once the document holds its takeoff tables.
        public bool GetHasSetUp()
        {
            using (var cmd = new NavisworksCommand("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name", Database.Value))
            {
                cmd.Parameters.AddWithValue("@name", Objects.DbTableName);
                return (long)cmd.ExecuteScalar() > 0;
            }
        }
    }

    public class TakeoffColumn
    {
        internal TakeoffColumn(string name) { Name = name; }
        public string Name { get; }
    }

    public class TakeoffTable
    {
        private const string ValueSuffix = "_Value";
        private const string OriginalSuffix = "_OriginalValue";
        private readonly DocumentTakeoff takeoff;

        internal TakeoffTable(DocumentTakeoff takeoff, string dbTableName)
        {
            this.takeoff = takeoff;
            DbTableName = dbTableName;
        }

        public string DbTableName { get; }
        public TakeoffColumn RowId { get; } = new TakeoffColumn("ID");
        public TakeoffColumn Parent { get; } = new TakeoffColumn("Parent");
        public TakeoffColumn Status { get; } = new TakeoffColumn("Status");
        public TakeoffColumn WBS { get; } = new TakeoffColumn("WBS");
        public TakeoffColumn ModelItemId { get; } = new TakeoffColumn("ModelItemId");

        // Each "<Name>_Value" or "<Name>_OriginalValue" column of the row is a variable; its active value is the
        // overriding _Value when set, else the model's _OriginalValue.
        public TakeoffVariableCollection SelectVariables(long rowId)
        {
            var result = new TakeoffVariableCollection();
            using (var cmd = new NavisworksCommand($"SELECT * FROM {DbTableName} WHERE ID = @id", takeoff.Database.Value))
            {
                cmd.Parameters.AddWithValue("@id", rowId);
                using (var reader = cmd.ExecuteReader())
                {
                    if (!reader.Read())
                        return result;
                    var columns = Enumerable.Range(0, reader.FieldCount).ToDictionary(reader.GetName, i => i);
                    foreach (var name in columns.Keys.Where(x => x.EndsWith(ValueSuffix) || x.EndsWith(OriginalSuffix))
                        .Select(x => x.Substring(0, x.Length - (x.EndsWith(OriginalSuffix) ? OriginalSuffix.Length : ValueSuffix.Length))).Distinct())
                    {
                        var valueColumn = name + ValueSuffix;
                        var value = columns.ContainsKey(valueColumn) ? reader[columns[valueColumn]] : DBNull.Value;
                        var declared = columns.ContainsKey(valueColumn) ? reader.GetDataTypeName(columns[valueColumn]) : "TEXT";
                        if (value is DBNull && columns.ContainsKey(name + OriginalSuffix))
                            value = reader[columns[name + OriginalSuffix]];
                        result.Add(new TakeoffVariable(new TakeoffVariableDefinition(name, valueColumn, declared), new VariantData(value)));
                    }
                }
            }
            return result;
        }
    }

    public enum VariableType
    {
        Number,
        Boolean,
        Text
    }

    public class TakeoffVariableDefinition
    {
        internal TakeoffVariableDefinition(string name, string valueDbColumnName, string declaredType)
        {
            Name = name;
            ValueDbColumnName = valueDbColumnName;
            switch ((declaredType ?? string.Empty).ToLowerInvariant())
            {
                case "real":
                case "double":
                    ValueDbType = DbType.Double;
                    VariableType = VariableType.Number;
                    break;
                case "integer":
                case "int":
                    ValueDbType = DbType.Int32;
                    VariableType = VariableType.Number;
                    break;
                case "boolean":
                case "bool":
                    ValueDbType = DbType.Boolean;
                    VariableType = VariableType.Boolean;
                    break;
                default:
                    ValueDbType = DbType.String;
                    VariableType = VariableType.Text;
                    break;
            }
        }

        public string Name { get; }
        public string ValueDbColumnName { get; }
        public DbType ValueDbType { get; }
        public VariableType VariableType { get; }
    }

    public class TakeoffVariable
    {
        internal TakeoffVariable(TakeoffVariableDefinition definition, VariantData activeValue)
        {
            Definition = definition;
            ActiveValue = activeValue;
        }

        public TakeoffVariableDefinition Definition { get; }
        public VariantData ActiveValue { get; }

        // The stand-in's takeoff tables carry no units.
        public TakeoffUnits ActiveUnits => TakeoffUnits.NoUnit;
    }

    public class TakeoffVariableCollection : List<TakeoffVariable>
    {
    }

    // Ids of the selected takeoff objects, items and item groups.
    public class TakeoffSelection
    {
        public List<long> Objects { get; } = new List<long>();
        public List<long> Items { get; } = new List<long>();
        public List<long> ItemGroups { get; } = new List<long>();

        public void BeginEdit()
        {
        }

        public void EndEdit()
        {
        }
    }

    public enum TakeoffUnits
    {
        NoUnit, CountUnitless,
        Meter, Kilometer, Centimeter, Millimeter, Micrometer, Inch, Foot, Yard, Mile, Microinch, Mil,
        SquareMeter, SquareInch, SquareFoot, SquareYard, SquareKilometer, SquareMile, SquareCentimeter, SquareMillimeter, SquareMicrometer, SquareMil, SquareMicroinch,
        CubicCentimeter, GallonUS, CubicFoot, CubicInch, CubicMeter, CubicYard, CubicMillimeter, CubicMil, CubicMile, CubicMicroinch, CubicMicrometer, CubicKilometer,
        Kilogram, Gram, Pound, Ounce, MetricTon, Ton,
        Radian, Degree,
        Second, Minute, Hour, Day, Week, Month, Year,
        Currency
    }
}
