/*
 * Wraps a version string set once in the constructor; RowId is a shared constant of 1 for every
 * instance.
 */
namespace renlaVio.CYTEREL.Addin.Models.Entities
{
    public class VersionInfoEntity
    {
        public static readonly long RowId = 1;

        public VersionInfoEntity(string versionInfo)
        {
            VersionInfo = versionInfo;
        }

        public string VersionInfo { get; private set; }
    }
}
