/*
 * Holds a single settable flag, DoNotShowAgain, which is false by default.
 */
namespace renlaVio.CYTEREL.Addin.Settings
{
    public class StoredData
    {
        public bool DoNotShowAgain { get; set; }
    }
}
