/*
 * Carries an item position and the code of the replacement item.
 */
namespace renlaVio.Bridge.Core.Model
{
    public class AddAndSubstituteItemRequest
    {
        public int ItemIndex { get; set; }
        public string NewItemCode { get; set; }
    }
}
