/*
 * Remembers which nodes of a DevExpress TreeListView are expanded and restores them later. Nodes
 * are identified by their value in the view's KeyFieldName column. SaveState copies the current
 * expansion into a stored list. LoadState collapses everything, clears the selection and
 * re-expands the stored keys. In merge mode, keys of nodes missing from the tree are kept for a
 * later load.
 */
using System;
using System.Collections;
using System.Linq;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Ribbon;

namespace renlaVio.Bridge.Presentation.Views
{
    public class TreeListViewState
    {
        /// <summary>
        /// Key values of expanded nodes as of the last SaveState; emptied by Clear and whenever
        /// TreeList is replaced.
        /// </summary>
        private ArrayList expanded;
        private TreeListView treeList;
        /// <summary>
        /// When true, SaveState adds older keys to the new ones instead of replacing the list.
        /// </summary>
        private readonly bool _mergeNodes = false;

        public TreeListViewState() : this(null) { }
        public TreeListViewState(TreeListView treeList, bool mergeNodes = false)
        {
            this.treeList = treeList;
            this._mergeNodes = mergeNodes;
            this.expanded = new ArrayList();
        }

        public void Clear()
        {
            this.expanded.Clear();
        }

        private ArrayList GetExpanded()
        {
            var result = new ArrayList();
            for (var enumerator = new TreeListNodeIterator(this.TreeList.Nodes, true); enumerator.MoveNext(); )
            {
                var node = enumerator.Current;
                // Stores the node's key cell value rather than the node, so LoadState can find the
                // node again with GetNodeByKeyValue.
                if (node.IsExpanded)
                    result.Add(Grid.GetCellValue(node.RowHandle, this.TreeList.KeyFieldName));
            }
            return result;
        }

        private ArrayList GetSelected()
        {
            var result = new ArrayList();
            foreach (var rowHandle in Grid.GetSelectedRowHandles())
            {
                result.Add(Grid.GetCellValue(rowHandle, this.TreeList.KeyFieldName));
            }
            return result;
        }

        public void LoadState()
        {
            this.TreeList.CollapseAllNodes();
            this.Grid.UnselectAll();

            // When the stored key count equals the count of TreeList.Nodes, for example 3 and 3,
            // every node is expanded at once instead of looking up keys.
            if (this.TreeList.Nodes.Count == this.expanded.Count)
            {
                this.TreeList.ExpandAllNodes();
                return;
            }

            foreach (var id in this.expanded)
            {
                var node = TreeList.GetNodeByKeyValue(id);
                // Keys whose node no longer exists are skipped.
                if (node != null)
                    node.IsExpanded = true;
            }
        }

        public void SaveState()
        {
            var val = this.GetExpanded();
            if (this._mergeNodes)
            {
                if (this.expanded != null)
                {
                    foreach (var id in this.expanded)
                    {
                        var node = TreeList.GetNodeByKeyValue(id);
                        // An older key is kept when its node is still expanded or is absent from
                        // the tree. A key whose node exists but is collapsed is dropped.
                        if (node != null && node.IsExpanded)
                        {
                            val.Add(id);
                        }
                        else if (node == null)
                        {
                            val.Add(id);
                        }
                    }
                }

                // Distinct removes the duplicates left when a key came from both GetExpanded and
                // the old list.
                this.expanded = new ArrayList(val.Cast<object>().Distinct().ToArray());
            }
            else
            {
                this.expanded = val;
            }
        }

        public TreeListView TreeList
        {
            get { return treeList; }
            // Setting a new view clears the stored keys, since they refer to the previous tree.
            set { treeList = value; this.Clear(); }
        }

        public TreeListControl Grid
        {
            get
            {
                // Null when no TreeList is set; otherwise the view's DataControl must be a
                // TreeListControl or the cast throws.
                if (this.TreeList != null)
                    return (TreeListControl)TreeList.DataControl;
                return null;
            }
        }
    }
}
