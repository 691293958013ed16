using System.IO;
using DorriVia.Resources;

namespace DorriVia.ImportExport
{
    /// <summary>
    /// Info object used to configure an Import process.
    /// </summary>
    public class ImportInfo
    {
        /// <summary>
        /// Internal so only the SDK creates import configurations; callers get one from a derived
        /// type or factory.
        /// </summary>
        internal ImportInfo()
        {
        }

        /// <summary>
        /// Gets or sets the <see cref="Stream"/> that contains the data being imported.
        /// <para>
        /// NOTE: The stream must be seekable.
        /// </para>
        /// </summary>
        public Stream Stream { get; set; }
    }
}
