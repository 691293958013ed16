/*
 * Defines three enums for text justification, the known kind of a field, and the kind of an
 * estimate line.
 */
using System;

namespace renlaVio.Bridge.EstimatingInterface
{
    [Serializable]
    public enum Justify
    {
        Left,
        Right,
        Center
    }

    /// <summary>
    /// None is the zero value, so an unset KnownFieldType reads as None.
    /// </summary>
    public enum KnownFieldType
    {
        None,
        Quantity,
        Description,
        Phase,
        Unit,
        Location,
        Wbs,
        Item
    }

    public enum LineType
    {
        Item,
        ItemTable,
        SelectAtTakeoff,
        SelectAtTakeoffLineItem
    }
}
