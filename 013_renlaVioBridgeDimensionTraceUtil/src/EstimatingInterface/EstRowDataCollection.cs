/*
 * Defines the base row of estimate data that DimensionTraceHelper.GetDimensionTraceItem copies
 * into a trace record, and a collection of such rows tagged with a hierarchy level.
 */
using renlaVio.Domain;
using System.Collections.ObjectModel;

namespace renlaVio.Bridge.DimensionTraceUtility.EstimatingInterface
{
    public abstract class EstRowData
    {
        /// <summary>
        /// Rows count as items unless a derived class passes false.
        /// </summary>
        protected EstRowData(bool isItem = true)
        {
            IsItem = isItem;
        }   

        public string Description { get; set; }

        public string FullDescription { get; set; }

        public string Code { get; set; }

        public string SageId { get; set; }

        public bool IsItem { get; set; }

        public int Level { get; set; }

        public string RowId { get; set; }

        public string RowParentId { get; set; }

        public string ParentFolder { get; set; }

        public string GroupId { get; set; }

        public virtual bool HasFormula { get; set; }

        /// <summary>
        /// Returns an empty string here; derived rows may override it, and GetDimensionTraceItem
        /// copies it into ResourceId.
        /// </summary>
        public virtual string ResourceId
        {
            get
            {
                return string.Empty;
            }
        }

        public RVar[] RVarArray { get; set; }
        public string TakeoffUnit { get; set; }
        public string Folder { get; set; }
    }

    public class EstRowDataCollection : Collection<EstRowData>
    {
        /// <summary>
        /// Level defaults to 0 and is only stored; adding rows does not compare it with each row's
        /// own Level.
        /// </summary>
        public EstRowDataCollection(int level = 0)
        {
            Level = level;
        }

        /// <summary>
        /// The level in the hierarchy that this collection belongs to.
        /// </summary>
        public int Level { get; set; }
    }
}
