using Sage.Platform;
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCode("Entity Values Generator", "1.0.0.0")]
    internal sealed class TakeoffAuditItemValues
    {
        internal const string TableName = "TakeoffAuditItem";

        internal const string BulkUpdateStoredProcedureName = "[dbo].[est_TakeoffAuditItem_BulkUpdate]";
        internal const string BulkInsertStoredProcedureName = "[dbo].[est_TakeoffAuditItem_BulkInsert]";
        internal const string BulkUpsertTableParameterName = "InputTable";

        internal const int MaximumItemSourceNameLength = 70;

        internal const string EstimateIdColumnName = "EstimateId";
        internal const string TakeoffAuditItemIdColumnName = "TakeoffAuditItemId";
        internal const string TakeoffAuditIdColumnName = "TakeoffAuditId";
        internal const string TakeoffAuditActionIdColumnName = "TakeoffAuditActionId";
        internal const string ItemIdColumnName = "ItemId";
        internal const string PhaseCodeColumnName = "PhaseCode";
        internal const string ItemCodeColumnName = "ItemCode";
        internal const string PreviousPhaseCodeColumnName = "PreviousPhaseCode";
        internal const string PreviousItemCodeColumnName = "PreviousItemCode";
        internal const string ItemQuantityColumnName = "ItemQuantity";
        internal const string PreviousItemQuantityColumnName = "PreviousItemQuantity";
        internal const string ItemSourceColumnName = "ItemSource";
        internal const string ItemSourceNameColumnName = "ItemSourceName";
        internal const string ItemRemovedActionColumnName = "ItemRemovedAction";
        internal const string SequenceNumberColumnName = "SequenceNumber";

        #region Estimate DB Statements

        internal const string EstimateDBSelectEstimateIdStatement = @"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId ";

        internal const string EstimateDBSelectEstimateIdTakeoffAuditItemIdStatement = @"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditItemId] = @TakeoffAuditItemId ";

        internal const string EstimateDBSelectEstimateIdTakeoffAuditIdStatement = @"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditId] = @TakeoffAuditId ";

        internal const string EstimateDBSelectEstimateIdTakeoffAuditActionIdStatement = @"
SELECT
    [TakeoffAuditItemId],
    [TakeoffAuditId],
    [TakeoffAuditActionId],
    [ItemId],
    [PhaseCode],
    [ItemCode],
    [PreviousPhaseCode],
    [PreviousItemCode],
    [ItemQuantity],
    [PreviousItemQuantity],
    [ItemSource],
    [ItemSourceName],
    [ItemRemovedAction],
    [SequenceNumber]
FROM
    [dbo].[TakeoffAuditItem]
WHERE
    [EstimateId] = @EstimateId
    AND [TakeoffAuditActionId] = @TakeoffAuditActionId ";

        internal const string EstimateDBSelectTableCountStatement = @"SELECT COUNT(*) FROM [dbo].[TakeoffAuditItem] WHERE [EstimateId] = @EstimateId";

        #endregion

        internal long       Id;
        internal int        TakeoffAuditId;
        internal int        TakeoffAuditActionId;
        internal int        ItemId;
        internal string     PhaseCode = string.Empty;
        internal string     ItemCode = string.Empty;
        internal string     PreviousPhaseCode = string.Empty;
        internal string     PreviousItemCode = string.Empty;
        internal double     ItemQuantity;
        internal double     PreviousItemQuantity;
        internal int        ItemSource;
        internal string     ItemSourceName = string.Empty;
        internal int        ItemRemovedAction;
        internal int        SequenceNumber;

        internal static TakeoffAuditItemValues EstimateDBRead(IDataRecord reader)
        {
            TakeoffAuditItemValues values = new TakeoffAuditItemValues();

            values.Id = reader.GetInt64(0);
            values.TakeoffAuditId = reader.GetInt32(1);
            values.TakeoffAuditActionId = reader.GetInt32(2);
            if (!reader.IsDBNull(3))
            {
                values.ItemId = reader.GetInt32(3);
            }
            // Trim the right side because these are fixed length char parameters
            values.PhaseCode = reader.GetString(4).TrimEnd();
            // Trim the right side because these are fixed length char parameters
            values.ItemCode = reader.GetString(5).TrimEnd();
            // Trim the right side because these are fixed length char parameters
            values.PreviousPhaseCode = reader.GetString(6).TrimEnd();
            // Trim the right side because these are fixed length char parameters
            values.PreviousItemCode = reader.GetString(7).TrimEnd();
            values.ItemQuantity = reader.GetDouble(8);
            values.PreviousItemQuantity = reader.GetDouble(9);
            values.ItemSource = reader.GetInt32(10);
            // Trim the right side because these are fixed length char parameters
            values.ItemSourceName = reader.GetString(11).TrimEnd();
            values.ItemRemovedAction = reader.GetInt32(12);
            values.SequenceNumber = reader.GetInt32(13);

            return values;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(bool isInsert)
        {
            List<DbParameter> parameters = new List<DbParameter>(16);
            if (isInsert == false)
            {
                parameters.Add(ParameterHelper.CreateParameter(TakeoffAuditItemIdColumnName, (object)Id));
            }
            parameters.Add(ParameterHelper.CreateParameter(TakeoffAuditIdColumnName, (object)TakeoffAuditId));
            parameters.Add(ParameterHelper.CreateParameter(TakeoffAuditActionIdColumnName, (object)TakeoffAuditActionId));
            parameters.Add(ParameterHelper.CreateNullableParameter(ItemIdColumnName, ItemId));
            parameters.Add(ParameterHelper.CreateParameter(PhaseCodeColumnName, (object)PhaseCode, 20));
            parameters.Add(ParameterHelper.CreateParameter(ItemCodeColumnName, (object)ItemCode, 15));
            parameters.Add(ParameterHelper.CreateParameter(PreviousPhaseCodeColumnName, (object)PreviousPhaseCode, 20));
            parameters.Add(ParameterHelper.CreateParameter(PreviousItemCodeColumnName, (object)PreviousItemCode, 15));
            parameters.Add(ParameterHelper.CreateParameter(ItemQuantityColumnName, (object)ItemQuantity));
            parameters.Add(ParameterHelper.CreateParameter(PreviousItemQuantityColumnName, (object)PreviousItemQuantity));
            parameters.Add(ParameterHelper.CreateParameter(ItemSourceColumnName, (object)ItemSource));
            parameters.Add(ParameterHelper.CreateParameter(ItemSourceNameColumnName, (object)ItemSourceName, MaximumItemSourceNameLength));
            parameters.Add(ParameterHelper.CreateParameter(ItemRemovedActionColumnName, (object)ItemRemovedAction));
            parameters.Add(ParameterHelper.CreateParameter(SequenceNumberColumnName, (object)SequenceNumber));

            return parameters;
        }

        internal TakeoffAuditItemValues ShallowCopy()
        {
            return (TakeoffAuditItemValues)MemberwiseClone();
        }

        internal static DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(int)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(TakeoffAuditItemIdColumnName, typeof(long)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(TakeoffAuditIdColumnName, typeof(int)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(TakeoffAuditActionIdColumnName, typeof(int)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ItemIdColumnName, typeof(int)){ AllowDBNull = true, MaxLength = -1 },
                new DataColumn(PhaseCodeColumnName, typeof(string)){ AllowDBNull = false, MaxLength = 20 },
                new DataColumn(ItemCodeColumnName, typeof(string)){ AllowDBNull = false, MaxLength = 15 },
                new DataColumn(PreviousPhaseCodeColumnName, typeof(string)){ AllowDBNull = false, MaxLength = 20 },
                new DataColumn(PreviousItemCodeColumnName, typeof(string)){ AllowDBNull = false, MaxLength = 15 },
                new DataColumn(ItemQuantityColumnName, typeof(double)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(PreviousItemQuantityColumnName, typeof(double)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ItemSourceColumnName, typeof(int)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(ItemSourceNameColumnName, typeof(string)){ AllowDBNull = false, MaxLength = MaximumItemSourceNameLength },
                new DataColumn(ItemRemovedActionColumnName, typeof(int)){ AllowDBNull = false, MaxLength = -1 },
                new DataColumn(SequenceNumberColumnName, typeof(int)){ AllowDBNull = false, MaxLength = -1 },
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(int rowId, DataRowCollection rows)
        {
            rows.Add(new object[]
            {
                rowId,
                Id,
                TakeoffAuditId,
                TakeoffAuditActionId,
                ParameterHelper.GetNullableRowParameter(ItemId),
                PhaseCode,
                ItemCode,
                PreviousPhaseCode,
                PreviousItemCode,
                ItemQuantity,
                PreviousItemQuantity,
                ItemSource,
                ItemSourceName,
                ItemRemovedAction,
                SequenceNumber,
            });
        }

        internal bool ValuesEqual(TakeoffAuditItemValues other)
        {
            return (Object.ReferenceEquals(this, other)) ||
                (other != null &&
                Id == other.Id &&
                TakeoffAuditId == other.TakeoffAuditId &&
                TakeoffAuditActionId == other.TakeoffAuditActionId &&
                ItemId == other.ItemId &&
                PhaseCode == other.PhaseCode &&
                ItemCode == other.ItemCode &&
                PreviousPhaseCode == other.PreviousPhaseCode &&
                PreviousItemCode == other.PreviousItemCode &&
                ItemQuantity.Equals(other.ItemQuantity) &&
                PreviousItemQuantity.Equals(other.PreviousItemQuantity) &&
                ItemSource == other.ItemSource &&
                ItemSourceName == other.ItemSourceName &&
                ItemRemovedAction == other.ItemRemovedAction &&
                SequenceNumber == other.SequenceNumber);
        }
    }
}
