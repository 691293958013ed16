namespace Sage.Wpf
{
    /// <summary>
    /// A view model that sits in a tree: it knows its parent item; its place among its siblings is
    /// the model's <see cref="BaseModel.Index"/>. <see cref="ObservableTreeItemCollection{T}"/> sets both.
    /// </summary>
    public abstract class BaseTreeItem : BaseViewModel
    {
        /// <summary>
        /// Gets or sets the parent item; <c>null</c> for a root item.
        /// </summary>
        public BaseTreeItem Parent { get; set; }
    }
}
