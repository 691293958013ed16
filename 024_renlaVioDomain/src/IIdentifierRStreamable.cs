namespace renlaVio.Domain
{
    /// <summary>
    /// Interface for a class that is streamable with an Id
    /// </summary>
    public interface IIdentifierRStreamable
    {
        /// <summary>
        /// This writes the record identifier, separately from the record content.
        /// </summary>
        void StreamOutRecordId(RStrmOut writer);
        void StreamInRecordId(RStrmIn reader);
    }
}
