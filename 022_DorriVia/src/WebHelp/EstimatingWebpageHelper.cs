using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Sage.Configuration;
using DorriVia.Messaging;
using DorriVia.Messaging.Help;
using Sage.IO;
using Sage.WebHelp;
using Sage;

namespace DorriVia.WebHelp
{
    /// <remarks/>
    [XmlTypeAttribute(AnonymousType = true)]
    [XmlRootAttribute(Namespace = "", IsNullable = false)]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class EstimatingWebpages
    {

        private Webpage[] itemsField;

        /// <remarks/>
        [XmlElementAttribute("Webpage", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Webpage[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }

    /// <remarks/>
    [XmlTypeAttribute(AnonymousType = true)]
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Webpage
    {

        private string idField;

        private string uriField;

        private string noteField;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Uri
        {
            get
            {
                return this.uriField;
            }
            set
            {
                this.uriField = value;
            }
        }

        /// <remarks/>
        [XmlAttributeAttribute()]
        public string Note
        {
            get
            {
                return this.noteField;
            }
            set
            {
                this.noteField = value;
            }
        }
    }

    /// <summary>
    /// Contains methods to support use of <see cref="EstimatingWebpage"/> enumeration.
    /// </summary>
    public static class EstimatingWebpageHelper
    {
        /// <summary>
        /// Gets the <see cref="Uri"/> for the specified <see cref="EstimatingWebpage"/> value.
        /// </summary>
        /// <param name="webpage">The <see cref="EstimatingWebpage"/> for which to retrieve the <see cref="Uri"/>.</param>
        /// <returns>The <see cref="Uri"/> for the specified <paramref name="webpage"/>.</returns>
        public static Uri GetUri(EstimatingWebpage webpage)
        {
            if (webPages == null)
            {
                lock (SyncRoot)
                {
                    string webPagesFileName = LibraryManager.LibraryAppDataFolderItem(LibraryName.Core, "EstimatingWebpages.xml");
                    if (File.Exists(webPagesFileName))
                    {
                        using (XmlReader xr = XmlReader.Create(webPagesFileName))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(EstimatingWebpages));
                            EstimatingWebpages webpages = (EstimatingWebpages)serializer.Deserialize(xr);
                            webPages = new List<Webpage>(webpages.Items);
                        }
                    }
                    else
                    {
                        throw new FileNotFoundException(String.Format(CultureInfo.InvariantCulture, Strings.EstimatingWebpagesNotFoundMsg, "EstimatingWebpages.xml"));
                    }
                }
            }

            Webpage foundValue = webPages.Find(x => Convert.ToInt32(x.Id, CultureInfo.InvariantCulture) == (int)webpage);
            if (foundValue == null)
            {
                return null;
            }

            return new Uri(foundValue.Uri);
        }

        private static List<Webpage> webPages;
        private static readonly object SyncRoot = new object();
    }
}
