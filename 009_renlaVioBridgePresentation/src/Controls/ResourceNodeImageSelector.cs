/*
 * Chooses the tree-list node icon from the row object. ResourceItemTreeRecord rows at any level,
 * and ReviewItemNodeDto rows only at level 1, go through SelectImageSource, which maps the level
 * to one of the settable image properties. Any other row gets null.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using renlaVio.Bridge.Core.Model;
using System.Windows.Media;

namespace renlaVio.Bridge.Presentation.Controls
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
            var resourceNodeDto = rowData.Row as ResourceItemTreeRecord;
            var reviewItemDto = rowData.Row as ReviewItemNodeDto;
            ImageSource imageSource = null;

            if (resourceNodeDto != null)
            {
                string level = resourceNodeDto.Level.ToString();
                bool itemSelected = resourceNodeDto.IsSelected;
                bool isItem = resourceNodeDto.IsItem;
                imageSource = SelectImageSource(rowData, itemSelected, isItem, imageSource, level);
            }
            else if (reviewItemDto != null)
            {
                // Only level 1 review rows get an image, which the level switch maps to a folder
                // icon; review rows at other levels return null.
                if (reviewItemDto.Level == 1)
                {
                    string level = reviewItemDto.Level.ToString();
                    bool itemSelected = reviewItemDto.IsSelected;
                    bool isItem = reviewItemDto.IsItem;
                    imageSource = SelectImageSource(rowData, itemSelected, isItem, imageSource, level);
                }
            }

            return imageSource;
        }

        /// <summary>
        /// Levels are compared as text, so Level 2 becomes "2" and takes the folder case; a level
        /// outside 0–2 returns the imageSource passed in, which is null from Select.
        /// </summary>
        private ImageSource SelectImageSource(TreeListRowData rowData, bool isSelected, bool isItem, ImageSource imageSource, string level)
        {
            switch (level)
            {
                // Level 0 covers all four selected/item combinations, for example selected and not
                // an item gives SelectedAssemblyImage, and neither gives AssemblyImage.
                case "0":
                    if (isSelected && isItem)
                        imageSource = SelectedItemImage;
                    else if (!isSelected && isItem)
                        imageSource = ItemImage;
                    else if (isSelected && !isItem)
                        imageSource = SelectedAssemblyImage;
                    else if (!isSelected && !isItem)
                        imageSource = AssemblyImage;
                    break;
                case "1":
                case "2":
                    // The folder icon follows the node's current expanded state.
                    var folderImage = rowData.Node.IsExpanded ? OpenedFolderImage : ClosedFolderImage;
                    imageSource = folderImage;
                    break;
               
                default:
                    break;
            }

            return imageSource;
        }


    }
}
