namespace renlaVio.Bridge.Presentation.Controls
{
    using System.Windows.Input;

    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Grid.Native;
    using DevExpress.Xpf.Grid.TreeList;

    /// <summary>
    /// The tree list view extension.
    /// </summary>
    public class TreeListViewEx : TreeListView
    {
        #region Methods

        /// <summary>
        /// The create selection strategy.
        /// </summary>
        /// <returns>
        /// The <see cref="SelectionStrategyBase"/>.
        /// </returns>
        protected override SelectionStrategyBase CreateSelectionStrategy()
        {
            // Swaps in the row selection strategy below, which ignores keyboard handling after
            // key-down and limits the focus border.
            return new TreeListSelectionStrategyRowEx(this);
        }

        #endregion
    }

    /// <summary>
    /// The tree list selection strategy row extension.
    /// </summary>
    public class TreeListSelectionStrategyRowEx : TreeListSelectionStrategyRow
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListSelectionStrategyRowEx" /> class.
        /// </summary>
        /// <param name="view">
        /// The view.
        /// </param>
        public TreeListSelectionStrategyRowEx(TreeListView view)
            : base(view)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// The on after process key down.
        /// </summary>
        /// <param name="e">
        /// The e.
        /// </param>
        public override void OnAfterProcessKeyDown(KeyEventArgs e)
        {
        }

        /// <summary>
        /// The update border for focused element core.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public override bool UpdateBorderForFocusedElementCore()
        {
            // The focus border updates only when the view shows a focused rectangle. Otherwise
            // false is returned and the base update is skipped.
            if (!view.ShowFocusedRectangle)
            {
                return false;
            }

            return base.UpdateBorderForFocusedElementCore();
        }

        #endregion
    }
}
