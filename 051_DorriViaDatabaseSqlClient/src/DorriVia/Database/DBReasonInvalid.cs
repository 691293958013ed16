/*
 * Internal serializable reason codes whose explicit numbers stay fixed even if members are
 * reordered.
 */
namespace DorriVia.Database
{
    [System.Serializable]
    internal enum DBReasonInvalid
    {
        None = 0,
        DataMigration = 1,
        Copy = 2,
        Merge = 3,
        Import = 4,
        SoftDelete = 5,
    }
}
