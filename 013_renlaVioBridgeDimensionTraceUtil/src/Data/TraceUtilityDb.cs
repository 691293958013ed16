/*
 * Declares the status an open of the store can report, the column data kinds, and one enum per
 * table listing its columns. Members take values from zero in declared order.
 */
using System;

namespace renlaVio.Bridge.DimensionTraceUtility.Data
{
    public enum DatabaseStatus
    {
        NewDbCreated,
        OK,
        ClientUpdgradeRequired,
        ServerUpgradeRequired,
        UnknownError
    }
    public enum DataType
    {
        String,
        Integer,
        Blob
    }

    public enum AssignmentHistoryTable
    {
        DatabaseId,
        TraceItemId,
        EstSystemId,
        EstResourceType,
        EstResourceId,
        TkoSystemId,
        TkoObjectType,
        Data
    }
    public enum DbVersionTable
    {
        Version
    }
    public enum DimensionTraceItemTable
    {
        DatabaseId,
        IsGroup,
        IsItem,
        Level,
        ParentId,
        Id,
        ResourceId,
        SageId,
        Data
    }
    public enum SageDatabaseTable
    {
        Name,
        Id
    }
    /// <summary>
    /// Names the four tables, each matching one column enum in this file.
    /// </summary>
    public enum Tables
    {
        DbVersion,
        SageDatabase,
        DimensionTraceItem,
        AssignmentHistory
    }
}
