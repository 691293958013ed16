using System.Collections.Generic;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.EstimatingInterface
{
    /// <summary>
    /// Row Data Structure to be used for passing data as collection of ItemRowData across OE.
    /// </summary>
    public abstract class EstRowData
    {
        #region Constructors and Destructor

        /// <summary>
        /// Initializes a new instance of the EstRowData class
        /// This class is only for compatibility with the OE tab interface.
        /// </summary>
        /// <param name="isItem"> Is an Item </param>
        protected EstRowData(bool isItem = true)
        {
            // Both lists start empty, so ShowQuantities and WbsDefaultCollection are non-null on a
            // new row. Code can add to them without a null check.
            IsItem = isItem;
            ShowQuantities = new List<string>();
            WbsDefaultCollection = new List<renlaVio.Bridge.DimensionTraceUtility.Core.Model.WbsDefault>();
        }
        #endregion Constructors and Destructor

        /// <summary>
        /// Gets or sets Description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets FullDescription.
        /// </summary>
        public string FullDescription { get; set; }

        /// <summary>
        /// Gets or sets Code.
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets database primary key for a given item row among multiple items with the same code.
        /// </summary>
        public string SageId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsItem.
        /// </summary>
        public bool IsItem { get; set; }

        /// <summary>
        /// Gets or sets Level on tree.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets RowId.
        /// </summary>
        public string RowId { get; set; }

        /// <summary>
        /// Gets or sets RowParentId.
        /// </summary>
        public string RowParentId { get; set; }

        /// <summary>
        /// Gets or sets ParentFolder.
        /// </summary>
        public string ParentFolder { get; set; }

        /// <summary>
        /// Gets or sets GroupId.
        /// </summary>
        public string GroupId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether HasFormula.
        /// </summary>
        public virtual bool HasFormula { get; set; }

        /// <summary>
        /// Gets ResourceId.
        /// </summary>
        public virtual string ResourceId
        {
            // The base row has no resource and returns an empty string, never null. Derived rows
            // override this to supply their own id.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets or sets Takeoff Unit
        /// </summary>
        public string TakeoffUnit { get; set; }

        /// <summary>
        /// Gets or sets Palette/ResorceTypes Folder
        /// </summary>
        public string Folder { get; set; }

        /// <summary>
        /// Gets or sets ShowQuantities.
        /// </summary>
        public List<string> ShowQuantities { get; set; }

        /// <summary>
        /// Gets or sets the extension name this row data object represents
        /// </summary>
        public string ExtensionName { get; internal set; }

        /// <summary>
        /// Gets or sets WBS Default Code and Description Collection.
        /// </summary>
        public List<renlaVio.Bridge.DimensionTraceUtility.Core.Model.WbsDefault> WbsDefaultCollection { get; set; }

        /// <summary>
        /// Gets or sets the estimate cost code, if any. Typically not assigned.
        /// </summary>
        public string EstimateCostCode { get; set; }
       
        /// <summary>
        /// Gets or sets the Cost code description
        /// </summary>
        public string EstimateCostCodeDescription { get; set; }

        /// <summary>
        /// Gets or sets the first dimension quantity, if any. 
        /// Any non-zero value will be displayed on the estimate.
        /// </summary>
        public string DimensionQuantity { get; set; }

        /// <summary>
        /// Gets or sets the second dimension quantity, if any. 
        /// Any non-zero value will be displayed on the estimate.
        /// </summary>
        public string DimensionQuantity2 { get; set; }

        /// <summary>
        /// Gets or sets the third dimension quantity, if any. 
        /// Any non-zero value will be displayed on the estimate.
        /// </summary>
        public string DimensionQuantity3 { get; set; }

        /// <summary>
        /// Gets or sets the fourth dimension quantity, if any.
        /// Any non-zero value will be displayed on the estimate.
        /// </summary>
        public string DimensionQuantity4 { get; set; }
    }
}
