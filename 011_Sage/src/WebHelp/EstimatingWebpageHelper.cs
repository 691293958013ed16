/*
 * Maps an EstimatingWebpage value to a Uri by looking it up in a list of webpages read from an XML
 * file in the Core library's app-data folder. The list is deserialized on the first call and kept
 * in a static field, so every later call reuses it. A lookup matches each entry's Id, read as an
 * integer, against the integer value of the requested enum member. If no entry matches, the method
 * returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Sage.Configuration;
using DorriVia;
using DorriVia.WebHelp;
using Strings = DorriVia.Strings;

namespace Sage.WebHelp
{
    /// <summary>
    /// This static class will read the webpage uri's serialized XML and return a webpage instance.
    /// </summary>
    public static class EstimatingWebpageHelper
    {
        /// <summary>
        /// This method will return a Uri instance.
        /// </summary>
        /// <param name="webpage">EstimatingWebpage instance.</param>
        public static Uri GetUri(EstimatingWebpage webpage)
        {
            if (null == webPages)
            {
                // The lock keeps two threads from reading and deserializing the file at the same
                // time.
                lock (SyncRoot)
                {
                    string estimatingWebPages = LibraryManager.LibraryAppDataFolderItem(LibraryName.Core, CXmlWebPages);
                    // A missing file throws here and leaves webPages null, so the next call tries
                    // the load again.
                    if (!File.Exists(estimatingWebPages))
                    {
                        string error = string.Format(CultureInfo.InvariantCulture, Strings.EstimatingWebpagesNotFoundMsg, CXmlWebPages);
                        throw new FileNotFoundException(error);
                    }

                    using (XmlReader xmlReader = XmlReader.Create(estimatingWebPages))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(EstimatingWebpages));
                        EstimatingWebpages deserializedWebPages = (EstimatingWebpages)serializer.Deserialize(xmlReader);
                        // The deserialized items are copied into a List so that Find can be used
                        // below.
                        webPages = new List<Webpage>(deserializedWebPages.Items);
                    }
                }
            }

            // Ids are parsed with the invariant culture; for example, the enum member with value 3
            // matches the entry whose Id is "3".
            Webpage webPage = webPages.Find(x => Convert.ToInt32(x.Id, CultureInfo.InvariantCulture) == (int)webpage);
            if (null == webPage) { return null; }
            // The stored Uri text must parse as a Uri, or the Uri constructor throws.
            return new Uri(webPage.Uri);
        }

        #region Private

        private const string CXmlWebPages = "EstimatingWebpages.xml";

        private static List<Webpage> webPages;

        private static readonly object SyncRoot = new object();

        #endregion
    }
}
