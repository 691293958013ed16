/*
 * Picks the tree-list node icon for an assignment history row from the row's resource flag and
 * resource type, returning one of three images assigned to the selector's properties.
 */
namespace renlaVio.Bridge.Presentation.Controls
{
    using System.Windows.Media;

    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.TreeList;

    using renlaVio.Bridge.Core.Model;

    /// <summary>
    /// The assignment history node image selector.
    /// </summary>
    public class AssignmentHistoryNodeImageSelector : TreeListNodeImageSelector
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the assembly image.
        /// </summary>
        public ImageSource AssemblyImage { get; set; }

        /// <summary>
        /// Returned for resource rows whose resource type is Item.
        /// </summary>
        public ImageSource ItemImage { get; set; }
        
        #endregion

        /// <summary>
        /// Returned for every row that is not a resource, whatever its resource type.
        /// </summary>
        public ImageSource TakeoffImage { get; set; }

        #region Public Methods

        /// <summary>
        /// The select.
        /// </summary>
        /// <param name="rowData">
        /// The row data.
        /// </param>
        /// <returns>
        /// The <see cref="ImageSource"/>.
        /// </returns>
        public override ImageSource Select(TreeListRowData rowData)
        {
            // Rows whose Row is not an AssignmentHistory skip all checks and get no image.
            var row = ((RowData)rowData).Row as AssignmentHistory;
            ImageSource img = null;
            if (row != null)
            {
                var resourceType = row.EstResourceType;
                // For resource rows, Item gets ItemImage and every other resource type gets
                // AssemblyImage, not only assemblies.
                if (row.IsResource)
                {
                    if (resourceType == Common.ResourceType.Item)
                    {
                        img = this.ItemImage;
                    }
                    else
                    {
                        img = this.AssemblyImage;
                    }
                }
                else
                {
                    img = this.TakeoffImage;
                }
            }

            // Null leaves the node without an icon, as does an image property that was never set.
            return img;
        }

        #endregion
    }
}
