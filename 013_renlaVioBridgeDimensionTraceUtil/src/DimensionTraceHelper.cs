using renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface;
using renlaVio.Bridge.DimensionTraceUtility.Core.Model;

using System;
using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility
{
    public static class DimensionTraceHelper
    {        
        /// <summary>
        /// Gets the complete list of dimension variable values defined for a bid item.
        /// </summary>
        /// <param name="item">Instance of item object.</param>
        /// <param name="databaseId">Database Id of the bid item.</param>
        public static DimensionTraceInfo GetDimensionTraceItem(EstRowData item, string databaseId)
        {
            // Spaces are stripped from the row, parent and group ids so that ids differing only by
            // spaces match. Parent and group ids may be null and stay null; a null RowId throws
            // NullReferenceException.
            return new DimensionTraceInfo(databaseId)
            {
                ResourceId= item.ResourceId,
                IsItem = item.IsItem,
                Id = item.RowId.Replace(" ", ""),
                ParentId = item.RowParentId?.Replace(" ", ""),
                ParentFolder = item.ParentFolder,
                GroupId = item.GroupId?.Replace(" ", ""),
                Level = item.Level,
                HasFormula=item.HasFormula,
                SagrenlaVioUnit = item.TakeoffUnit,
                Folder = item.Folder,
                FullDescription = item.FullDescription,
                Description = item.Description,
                ResourceFullDescription=String.Format("{0}   {1}",item.SageId, item.Description),
                ResourceDescription = item.Description,
                Code = item.Code,
                SageId = item.SageId
            };
        }        

        /// <summary>
        /// List of primary dimension variables.
        /// </summary>
        public static List<string> PrimaryDimensionVariableCollection = new List<string>()
        {
            "Count",
            "Area",
            "Length",
            "Perimeter"
        };       
    }
}
