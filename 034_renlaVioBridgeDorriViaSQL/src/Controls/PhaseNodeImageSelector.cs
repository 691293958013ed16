/*
 * Chooses tree-list node icons for phase tree rows by reading each row as a ResourceItemTreeRecord
 * and switching on its Level in text form. Only level 2 rows get an icon, and it follows the
 * node's expanded state. Level 0 and level 1 rows, rows at any other level and rows that are not a
 * ResourceItemTreeRecord all get null.
 */
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace renlaVio.Bridge.DorriVia.SQL.Controls
{
    public class PhaseNodeImageSelector : TreeListNodeImageSelector
    {
        public ImageSource OpenedFolderImage { get; set; }
        public ImageSource ClosedFolderImage { get; set; }

        public override ImageSource Select(TreeListRowData rowData)
        {
            var viewModel = rowData.Row as ResourceItemTreeRecord;
            ImageSource imageSource = null;
            if (viewModel != null)
            {
                string levelValue = viewModel.Level.ToString();
                bool isSelected = viewModel.IsSelected;
                bool isItem = viewModel.IsItem;

                imageSource = SelectImageSource(rowData, isSelected, isItem, imageSource, levelValue);
            }

            return imageSource;
        }
        private ImageSource SelectImageSource(TreeListRowData rowData, bool isSelected, bool isItem, ImageSource imageSource,
            string level)
        {
            switch (level)
            {
                case "0":
                case "1":
                    break;
                case "2":
                    // For example, a level 2 node the user has expanded shows OpenedFolderImage
                    // and switches to ClosedFolderImage once it is collapsed.
                    imageSource = rowData.Node.IsExpanded ?
                        OpenedFolderImage : ClosedFolderImage;
                    break;
            }
            return imageSource;
        }
    }

}
