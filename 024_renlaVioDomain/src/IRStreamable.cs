namespace renlaVio.Domain
{
    /// <summary>
    /// Interface for a class that is streamable
    /// </summary>
    public interface IRStreamable
    {
        /// <summary>
        /// StreamIn and StreamOut must handle fields in the same order for a written record to read
        /// back.
        /// </summary>
        void StreamIn(RStrmIn reader);
        void StreamOut(RStrmOut writer);
    }
}
