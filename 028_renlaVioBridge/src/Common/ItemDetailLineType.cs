/*
 * Item detail line kinds; Item is member 0 and the default.
 */
namespace renlaVio.Bridge.Common
{
    public enum ItemDetailLineType
    {
        Item,
        ItemTable,
        SelectAtTakeoff,
        SelectAtTakeoffLineItem
    }
}
