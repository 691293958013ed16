/*
 * Chooses tree-list node icons for resource tree rows read as ResourceItemTreeRecord. Level 0 rows
 * get one of four images, chosen from the IsItem and IsSelected flags. Level 1 and level 2 rows
 * get an opened or closed folder, depending on whether the node is expanded. Rows at any other
 * level, and rows that are not a ResourceItemTreeRecord, get null.
 */
using System.Windows.Media;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;

namespace renlaVio.Bridge.DorriVia.SQL.Controls
{
    public class ResourceNodeImageSelector : TreeListNodeImageSelector
    {
        public ImageSource OpenedFolderImage { get; set; }
        public ImageSource ClosedFolderImage { get; set; }
        public ImageSource ItemImage { get; set; }
        public ImageSource AssemblyImage { get; set; }
        public ImageSource SelectedItemImage { get; set; }
        public ImageSource SelectedAssemblyImage { get; set; }

        public override ImageSource Select(TreeListRowData rowData)
        {
            var viewModel = rowData.Row as ResourceItemTreeRecord;
            ImageSource imageSource = null;
            if (viewModel != null)
            {
                // Level is compared in its string form, so the cases below match only when it
                // prints as exactly "0", "1" or "2".
                string levelValue = viewModel.Level.ToString();
                bool isSelected = viewModel.IsSelected;
                bool isItem = viewModel.IsItem;

                imageSource = SelectImageSource(rowData, isSelected, isItem, imageSource, levelValue);
            }

            return imageSource;
        }
        private ImageSource SelectImageSource(TreeListRowData rowData, bool isSelected, bool isItem, ImageSource imageSource, string level)
        {
            switch (level)
            {
                case "0":
                    // The four branches cover every combination of the two flags: selected item,
                    // plain item, selected assembly (not an item) and plain assembly.
                    if (isSelected && isItem)
                    {
                        imageSource = SelectedItemImage;
                    }
                    else if (!isSelected && isItem)
                    {
                        imageSource = ItemImage;
                    }
                    else if (isSelected && !isItem)
                    {
                        imageSource = SelectedAssemblyImage;
                    }
                    else if (!isSelected && !isItem)
                    {
                        imageSource = AssemblyImage;
                    }
                    break;
                case "1":
                case "2":
                    imageSource = rowData.Node.IsExpanded ?
                        OpenedFolderImage : ClosedFolderImage;
                    break;
            }
            return imageSource;
        }
    }

}
