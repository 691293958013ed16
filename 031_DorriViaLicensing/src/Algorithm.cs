namespace DorriVia.Licensing
{
    /// <summary>
    /// Specifies a cryptography algorithm.
    /// </summary>
    public enum Algorithm
    {
        /// <summary>
        /// Specifies the ExString algorithm.
        /// </summary>
        ExString,
        /// <summary>
        /// Specifies the TripleDES algorithm.
        /// </summary>
        TripleDES
    }
}
