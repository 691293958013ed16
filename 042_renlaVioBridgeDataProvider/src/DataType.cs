/*
 * Three storage data kinds with explicit values: String is 0, Integer 1 and Blob 2.
 */
namespace renlaVio.Bridge.DataProvider
{
    using System;

    public enum DataType
    {
        String = 0,
        Integer = 1,
        Blob = 2
    }
}
