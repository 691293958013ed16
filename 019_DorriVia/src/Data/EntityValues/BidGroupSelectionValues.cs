using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace DorriVia.Data.EntityValues
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Entity Values Generator", "1.0.0.0")]
    internal sealed class BidGroupSelectionValues
    {
        #region Public Constants

        internal const String TableName = "BidGroupSelection";
        internal const String BulkUpdateStoredProcedureName = "[dbo].[est_BidGroupSelection_BulkUpdate]";
        internal const String BulkInsertStoredProcedureName = "[dbo].[est_BidGroupSelection_BulkInsert]";
        internal const String BulkUpsertTableParameterName = "InputTable";
        internal const String EstimateIdColumnName = "EstimateId";
        internal const String BidGroupSelectionIdColumnName = "BidGroupSelectionId";
        internal const String BidGroupIdColumnName = "BidGroupId";
        internal const String SelectedSubcontractorBidIdColumnName = "SelectedSubcontractorBidId";
        internal const String SelectedItemIdColumnName = "SelectedItemId";

        #endregion

        internal Int32 Id;
        internal Int32 BidGroupId;
        internal Int32 SelectedSubcontractorBidId;
        internal Int32 SelectedItemId;

        internal static BidGroupSelectionValues EstimateDBRead(IDataRecord reader)
        {
            var result = new BidGroupSelectionValues();

            result.Id = reader.GetInt32(0);
            result.BidGroupId = reader.GetInt32(1);
            if (!reader.IsDBNull(2))
            {
                result.SelectedSubcontractorBidId = reader.GetInt32(2);
            }
            if (!reader.IsDBNull(3))
            {
                result.SelectedItemId = reader.GetInt32(3);
            }

            return result;
        }

        internal List<DbParameter> EstimateDBCreateInsertUpdateParameters(
            Boolean isInsert)
        {
            List<DbParameter> result = new List<DbParameter>(6);

            if (!isInsert)
            {
                result.Add(ParameterHelper.CreateParameter(BidGroupSelectionIdColumnName, this.Id));
            }

            result.Add(ParameterHelper.CreateParameter(BidGroupIdColumnName, this.BidGroupId));
            result.Add(ParameterHelper.CreateNullableParameter(SelectedSubcontractorBidIdColumnName, this.SelectedSubcontractorBidId));
            result.Add(ParameterHelper.CreateNullableParameter(SelectedItemIdColumnName, this.SelectedItemId));

            return result;
        }

        internal BidGroupSelectionValues ShallowCopy()
        {
            return (BidGroupSelectionValues)this.MemberwiseClone();
        }

        internal static System.Data.DataColumn[] EstimateDBCreateTableValuedParameterColumns()
        {
            return new DataColumn[]
            {
                new DataColumn("RowId", typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(BidGroupSelectionIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(BidGroupIdColumnName, typeof(Int32))
                {
                    AllowDBNull = false,
                    MaxLength = -1
                },
                new DataColumn(SelectedSubcontractorBidIdColumnName, typeof(Int32))
                {
                    AllowDBNull = true,
                    MaxLength = -1
                },
                new DataColumn(SelectedItemIdColumnName, typeof(Int32))
                {
                    AllowDBNull = true,
                    MaxLength = -1
                }
            };
        }

        internal void EstimateDBAddTableValuedParameterRow(
            Int32 rowId,
            System.Data.DataRowCollection rows)
        {
            rows.Add(new Object[]
            {
                rowId,
                this.Id,
                this.BidGroupId,
                ParameterHelper.GetNullableRowParameter(this.SelectedSubcontractorBidId),
                ParameterHelper.GetNullableRowParameter(this.SelectedItemId)
            });
        }

        internal Boolean ValuesEqual(BidGroupSelectionValues other)
        {
            return ReferenceEquals(this, other) ||
                (other != null &&
                    this.Id == other.Id &&
                    this.BidGroupId == other.BidGroupId &&
                    this.SelectedSubcontractorBidId == other.SelectedSubcontractorBidId &&
                    this.SelectedItemId == other.SelectedItemId);
        }
    }
}
