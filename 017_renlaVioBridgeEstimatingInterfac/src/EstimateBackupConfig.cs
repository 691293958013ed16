using renlaVio.Domain;

namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// Backup settings for one estimate; they are streamed through IRStreamable and read back by
    /// ReadBackupStream.
    /// </summary>
    public interface EstimateBackupConfig : IRStreamable
    {
        string FileName { get; }
        
        /// <summary>
        /// Updatable estimate name from  the view
        /// </summary>
        string EstimateName { get; set; }
    }
}
