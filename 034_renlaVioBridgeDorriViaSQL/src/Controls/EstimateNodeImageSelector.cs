/*
 * Picks the tree-list node icon for estimate rows: a node whose content is an EstimateInfo marked
 * as a folder gets FolderImage, and any other node gets EstimateImage.
 */
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace renlaVio.Bridge.DorriVia.SQL.Controls
{
    public class EstimateNodeImageSelector : TreeListNodeImageSelector
    {
        public ImageSource FolderImage { get; set; }
        public ImageSource EstimateImage { get; set; }

        public override ImageSource Select(TreeListRowData rowData)
        {
            ImageSource imageSource = null;

            imageSource = SelectImageSource(rowData, imageSource);
            return imageSource;
        }
        private ImageSource SelectImageSource(TreeListRowData rowData, ImageSource imageSource)
        {
            // The node's Content must be an EstimateInfo, and an image left unset here gives a
            // null icon.
            imageSource = ((rowData.Node.Content as EstimateInfo).IsFolder) ? FolderImage : EstimateImage;
            return imageSource;
        }
    }

}
