/*
 * Immutable change arguments holding the old and new RootAssignmentViewOperationMode and a flag
 * about refreshing the tree.
 */
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class RootAssignmentViewOperationModeChangedArgs
    {
        private readonly RootAssignmentViewOperationMode _oldValue;
        private readonly RootAssignmentViewOperationMode _newValue;
        private readonly bool _suppressTreeRefresh;

        /// <summary>
        /// Values are fixed at construction and exposed read-only; suppressTreeRefresh is false
        /// unless passed.
        /// </summary>
        public RootAssignmentViewOperationModeChangedArgs(RootAssignmentViewOperationMode oldValue, RootAssignmentViewOperationMode newValue, bool suppressTreeRefresh = false)
        {
            _newValue = newValue;
            _oldValue = oldValue;
            _suppressTreeRefresh = suppressTreeRefresh;
        }

        public RootAssignmentViewOperationMode NewValue
        {
            get { return _newValue; }
        }

        public RootAssignmentViewOperationMode OldValue
        {
            get { return _oldValue; }
        }

        public bool SuppressTreeRefresh
        {
            get { return _suppressTreeRefresh; }
        }
    }
}
