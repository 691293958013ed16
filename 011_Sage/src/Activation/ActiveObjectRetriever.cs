using Sage.Remoting;

namespace Sage.Activation
{
    /// <summary>
    /// Default implementation of the IActiveObjectRetriever interface for Global Address Book URI.
    /// </summary>
    public class ActiveObjectRetriever : IActiveObjectRetriever
    {

        /// <summary>
        /// Attempts to locate and then activate an instance (server) of the specified type from the
        /// specified target assembly based on the URI.
        /// </summary>
        /// <param name="uri">URI string from the Global Address Book</param>
        /// <param name="targetAssembly">the assembly for the type to be activated.</param>
        /// <param name="targetType">the type of the instance to be activated.</param>
        /// <returns>an instance of the requested type that is available for .Net Remoting.</returns>
        public object GetActiveObject(string uri, string targetAssembly, string targetType)
        {
            // A fresh reader is built on every call, so each activation resolves the address-book
            // entry again rather than reusing an earlier result.
            IUrlReader urlReader = new DataStoreUrlReader();

            string url = urlReader.GetUrl(uri);

            // The third TypeReader argument is passed as an empty string; only the type, assembly
            // and resolved url identify the instance.
            TypeFactory tf = new TypeFactory(new TypeReader(targetType, targetAssembly, string.Empty, url));

            return tf.GetRemoteObject();
        }

    }

}
