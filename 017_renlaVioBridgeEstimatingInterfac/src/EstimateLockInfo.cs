/*
 * Plain data holder pairing a lock object with an open-estimate flag.
 */
namespace renlaVio.Bridge.EstimatingInterface
{
    /// <summary>
    /// EstimateLock Class
    /// </summary>
    public class EstimateLockInfo
    {
        public object LockObj { get; set; }

        public bool OpenEstimate { get; set; }
    }
}
