/*
 * Hosts the review item request grid as a single shared MEF instance and turns drops onto it into
 * requests. The constructor registers a drop target factory and attaches a DragDropManager created
 * with this view. The OnResource methods handle a drag leaving, moving over and dropping:
 * drag-over only changes colours and opacity, while a drop passes the dragged review item nodes to
 * the view model's LoadRequest.
 */
#region Usings

using System.Windows;
using System.Windows.Media;

using DevExpress.Xpf.Grid;

namespace renlaVio.Bridge.Presentation.Views
{
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Windows.Controls;
    using DevExpress.Xpf.Core;
    using renlaVio.Bridge.Application.ViewModels;
    using renlaVio.Bridge.Application.Views;
    using renlaVio.Bridge.Core.Model;
    using renlaVio.Bridge.Presentation.Controls;

    #endregion

    /// <summary>
    /// Interaction logic for ReviewItemRequestHandlerView.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(IReviewItemRequestHandlerView))]
    public partial class ReviewItemRequestHandlerView : UserControl, IReviewItemRequestHandlerView
    {
        #region Constructor & destructor.

        /// <summary>
        ///     Initializes a new instance of the <see cref="ReviewItemRequestHandlerView" /> class.
        /// </summary>
        public ReviewItemRequestHandlerView()
        {
            this.InitializeComponent();

            DragManager.SetDropTargetFactory(this.gvReviewItemRequest, new DragDropManagerFactory());

            ////Perform Drag/Drop
            DragDropManager dragDropManager = new DragDropManager(this);
            dragDropManager.Attach(this.gvReviewItemRequest);

            DragDropManagerBase.SetDragDropManager(this.gvReviewItemRequest, dragDropManager);
        }

        #endregion

        /// <summary>
        ///     Provides access to the ViewModel instance.
        /// </summary>
        public ReviewItemRequestHandlerViewModel ViewModel
        {
            get
            {
                return this.DataContext as ReviewItemRequestHandlerViewModel;
            }
        }

        public void OnResourceDragLeave()
        {
            // Undoes the drag-over highlight by clearing the grid's opacity value, restoring white
            // and removing any render transform.
            this.gvReviewItemRequest.ClearValue(OpacityProperty);
            this.grid.Background = new SolidColorBrush(Colors.White);
            this.gvReviewItemRequest.RenderTransform = null;
        }

        public void OnResourceDragOver(object objSourceManager, UIElement source, Point pt)
        {
            var sourceManager = objSourceManager as DragDropManagerBase;
            // Nothing changes unless at least two rows are dragged, and only the row at index 1
            // decides the highlight.
            if (sourceManager == null || sourceManager.DraggingRows.Count <= 1)
            {
                return;
            }

            gvReviewItemRequest.Background = Brushes.Transparent;
            this.grid.Background = new SolidColorBrush(Colors.GhostWhite);
            // A node at index 1 makes the grid 0.8 opaque and processes the hovered editor. The
            // background then ends light green instead of GhostWhite.
            if (sourceManager.DraggingRows[1] is ReviewItemNodeDto)
            {
                this.gvReviewItemRequest.SetCurrentValue(OpacityProperty, 0.8);
                gvReviewItemRequest.Background = Brushes.Transparent;
                (sourceManager as TreeListControlDragDropManager).ProcessDragOverEditor(source, pt);
                this.grid.Background = new SolidColorBrush(Colors.LightGreen);
            }
        }

        public void OnResourceDrop(object objSourceManager, UIElement source, Point pt)
        {
            
            // Visuals are reset before the row check, so the highlight clears even for an ignored
            // drop.
            this.gvReviewItemRequest.Opacity = 1;
            this.grid.Background = new SolidColorBrush(Colors.White);
            var sourceManager = objSourceManager as DragDropManagerBase;
            if (sourceManager == null || sourceManager.DraggingRows.Count <= 1)
            {
                return;
            }
            Collection<ReviewItemNodeDto> _items = new Collection<ReviewItemNodeDto>();
            // Rows are read from index 1 on, and any that are not nodes are skipped. For example,
            // three dragged rows whose last two are nodes give LoadRequest two items; if none
            // match, it receives an empty collection.
            for (int i = 1; i < sourceManager.DraggingRows.Count; i++) {
                ReviewItemNodeDto item = sourceManager.DraggingRows[i] as ReviewItemNodeDto;
                if (item != null)
                    _items.Add(item);
            }
            (DataContext as ReviewItemRequestHandlerViewModel).LoadRequest(_items);
        }
    }
}
