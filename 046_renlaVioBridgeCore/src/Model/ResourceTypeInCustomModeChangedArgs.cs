/*
 * Immutable arguments carrying a ResourceType, exposed as RootAssignmentViewOperationMode, and a
 * SuppressTreeRefresh flag that is false unless the caller passes true.
 */
using renlaVio.Bridge.Common;

namespace renlaVio.Bridge.Core.Model
{
    public class ResourceTypeInCustomModeChangedArgs
    {
        private readonly ResourceType _value;
        private readonly bool _suppressTreeRefresh;

        public ResourceTypeInCustomModeChangedArgs(ResourceType value, bool suppressTreeRefresh = false)
        {
            _value = value;
            _suppressTreeRefresh = suppressTreeRefresh;
        }

        public ResourceType RootAssignmentViewOperationMode
        {
            get { return _value; }
        }

        public bool SuppressTreeRefresh
        {
            get { return _suppressTreeRefresh; }
        }
    }
}
