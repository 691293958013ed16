// Stand-in for Sage.Remoting (TypeFactory, TypeReader, URL readers), the maker's .NET Remoting activation pieces (not in the tree).
using System;
using System.Configuration;

namespace Sage.Remoting
{
    public interface IActiveObjectRetriever
    {
        object GetActiveObject(string uri, string targetAssembly, string targetType);
    }

    public interface IUrlReader
    {
        string GetUrl(string uri);
    }

    /// <summary>
    /// Resolves an address-book URI to the server URL through the application's appSettings (the
    /// URI is the key); a URI without an entry is taken as the URL itself.
    /// </summary>
    public class DataStoreUrlReader : IUrlReader
    {
        public string GetUrl(string uri)
        {
            return ConfigurationManager.AppSettings[uri] ?? uri;
        }
    }

    /// <summary>
    /// Names the type to activate, its assembly and where its server listens.
    /// </summary>
    public class TypeReader
    {
        public TypeReader(string typeName, string assemblyName, string objectUri, string url)
        {
            this.TypeName = typeName;
            this.AssemblyName = assemblyName;
            this.ObjectUri = objectUri;
            this.Url = url;
        }

        public string TypeName { get; }

        public string AssemblyName { get; }

        /// <summary>
        /// Appended to Url when not empty.
        /// </summary>
        public string ObjectUri { get; }

        public string Url { get; }
    }

    /// <summary>
    /// Creates the proxy for a server-activated remote object.
    /// </summary>
    public class TypeFactory
    {
        private readonly TypeReader reader;

        public TypeFactory(TypeReader reader)
        {
            this.reader = reader ?? throw new ArgumentNullException(nameof(reader));
        }

        public object GetRemoteObject()
        {
            Type type = Type.GetType(this.reader.TypeName + ", " + this.reader.AssemblyName, true);
            string url = string.IsNullOrEmpty(this.reader.ObjectUri) ? this.reader.Url : this.reader.Url.TrimEnd('/') + "/" + this.reader.ObjectUri;
            return Activator.GetObject(type, url);
        }
    }
}
