/*
 * Plain value-and-description pair, without change notification, held in
 * ExtensionVariable.DropdownItemCollection.
 */
namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class DropdownItem
    {
        public string Value
        {
            get;
            set; 
        }

        public string Description
        {
            get;
            set; 
        }
    }
}
