/*
 * Names the two places a selection can be sent from.
 */
namespace renlaVio.CYTEREL.Addin.Utils
{
    public enum SelectionSenderType
    {
        SelectionTree,
        QuantificationWorkbook
    }
}
