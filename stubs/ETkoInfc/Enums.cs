// Stand-in for the enums of the ETkoInfc COM interop assembly (ExtValType, QuantityMeasurements, ETkoWindowsMessages): the members 014 reads.
namespace ETkoInfc
{
    /// <summary>Kind of an extended value (ExtValTypeGet). The type library's numbers are not in the tree; these are this stand-in's.</summary>
    public enum ExtValType : short
    {
        DtnType_Boolean = 1,
        DtnType_Select = 3
    }

    /// <summary>Default dimension index (DfltDimGet); a negative index means none. Numbered in the order 014 lists the quantities.</summary>
    public enum QuantityMeasurements : short
    {
        Count = 0,
        Length = 1,
        Perimeter = 2,
        Area = 3
    }

    /// <summary>Window messages the takeoff program sends back.</summary>
    public enum ETkoWindowsMessages
    {
        WM_COPYDATA = 0x004A
    }
}
