using FairCom.CtreeDb;

namespace renlaVio.Bridge.Core.DataAccess
{
    // This class is being added to provide LastAssignmentId for each Blob type
    public class BridgeCTBlob
    {
        public CTBlob Blob { get; set; }
        /// <summary>
        /// Kept next to the blob so each blob type carries its own last assignment id.
        /// </summary>
        public int LastAssignmentId { get; set; }
    }
}
