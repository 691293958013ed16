using System.Xml;

namespace renlaVio.Domain
{
    /// <summary>
    /// Utility class for scanning nodes and reading node properties, like:
    /// {  
    ///   RXmlNodeDerived nd = new RXmlNodeDerived(rootNode);
    ///   nd.Scan();
    /// }
    /// </summary>
    public class RXmlNode
    {
        /// <summary>
        /// Doc is set only by the load methods. A node passed to the constructor is scanned without
        /// it.
        /// </summary>
        private XmlDocument Doc;
        private XmlNode Node;
        private readonly bool ScanAttr = true;
        private readonly bool ScanSub = true;

        /// <summary>
        /// Constructs an instance with a node to scan.
        /// Set scanAttr if node attributes are to be scanned.
        /// Set scanSub if the sub-nodes of the root node are to be scanned.
        /// </summary>
        /// <param name="scanAttr"></param>
        /// <param name="scanSub"></param>
        /// <param name="xmlNode"></param>
        public RXmlNode(bool scanAttr, bool scanSub, XmlNode xmlNode)
        {
            // Node is not checked here. Scan needs a non-null node, either from this argument or
            // from a successful load.
            Canceled = false;
            ErrMsg = "";
            ScanAttr = scanAttr;
            ScanSub = scanSub;
            Node = xmlNode;
        }

        /// <summary>
        /// Was the scan cancelled
        /// </summary>
        public bool Canceled { get; set; }

        /// <summary>
        /// Error message that is set when there is a name not found
        /// </summary>
        public string ErrMsg { get; set; }

        /// <summary>
        /// Override action that is triggered when a node attribute/property or sub-node is found
        /// </summary>
        public virtual void OnAny(string name, string data, XmlNode xmlNode)
        {
        }

        /// <summary>
        /// Override action that is triggered when a node attribute/property is found
        /// </summary>
        public virtual void OnAttr(string name, string data)
        {
            OnAny(name, data, null);
        }

        /// <summary>
        /// Override action that is triggered when node data is found
        /// </summary>
        public virtual void OnData(string data)
        {
            OnAny(null, data, null);
        }

        /// <summary>
        /// Set this when an attribute/property or sub-node name was not recognized
        /// </summary>
        /// <param name="name"> the name that was not recognized </param>
        public void OnInvalidName(string name)
        {
            Canceled = true;
            ErrMsg = string.Format("Invalid node/property name: {0}", name);
        }

        /// <summary>
        /// Override action that is triggered when a sub-node is found
        /// </summary>
        public virtual void OnNode(string name, XmlNode xmlNode)
        {
            OnAny(name, null, xmlNode);
        }

        /// <summary>
        /// Override action that is triggered when a scan ends
        /// </summary>
        public virtual void OnScanEnd()
        {
        }

        /// <summary>
        /// Root node load from a file
        /// </summary>
        public bool RootNodeLoad(string filename, out string errMsg)
        {
            var ok = true;
            errMsg = null;
            Doc = new XmlDocument();
            // A null resolver stops external DTDs and entities from being fetched while loading.
            Doc.XmlResolver = null;
            try
            {
                Doc.Load(filename);
                Node = Doc;
            }
            catch
            {
                ok = false;
                errMsg = string.Format("Unable to load file \"{0}\"", filename);
            }
            return ok;
        }

        /// <summary>
        /// Root node load from a text string
        /// </summary>
        public bool RootNodeLoadText(string text, out string errMsg)
        {
            var ok = true;
            errMsg = null;
            Doc = new XmlDocument();
            Doc.XmlResolver = null;
            try
            {
                Doc.LoadXml(text);
                Node = Doc;
            }
            catch
            {
                ok = false;
                // The whole input text is copied into the message, so long input makes a long
                // message.
                errMsg = string.Format("Unable to load text \"{0}\"", text);
            }
            return ok;
        }

        /// <summary>
        /// Scan the node
        /// </summary>
        public void Scan()
        {
            // Canceled is reset on each call, so an instance can be scanned again after an earlier
            // cancel.
            Canceled = false;

            // Attributes are reported before child nodes. A handler that cancels during attributes
            // stops the child scan.
            if (ScanAttr)
            {
                var nodeAttr = Node.Attributes;
                if (nodeAttr != null)
                {
                    int count = nodeAttr.Count;
                    for (int i = 0; i < count; i++)
                    {
                        XmlNode wrkNode = nodeAttr.Item(i);
                        if (wrkNode != null)
                        {
                            var wrkName = wrkNode.Name;
                            var wrkValue = wrkNode.Value;
                            OnAttr(wrkName, wrkValue);
                        }
                    }
                }
            }

            if (ScanSub && !Canceled)
            {
                if (Node.HasChildNodes)
                {
                    for (XmlNode wrkNode = Node.FirstChild; wrkNode != null; wrkNode = wrkNode.NextSibling)
                    {
                        // Only elements, text and CDATA are dispatched. Comments, processing
                        // instructions and whitespace nodes are skipped.
                        switch (wrkNode.NodeType)
                        {
                            case XmlNodeType.Element:
                                OnNode(wrkNode.Name, wrkNode);
                                break;
                            case XmlNodeType.Text:
                            case XmlNodeType.CDATA:
                                OnData(wrkNode.Value);
                                break;
                        }
                    }
                }
            }

            // OnScanEnd runs only when no handler cancelled the scan.
            if (!Canceled)
            {
                OnScanEnd();
            }
        }
    }

    /// <summary>
    /// Utility class derived from RXmlNode for reading a node and its data if it has any.
    /// </summary>
    public class RXmlNodeData : RXmlNode
    {
        /// <summary>
        /// Constructs an instance with a node to scan.
        /// </summary>
        public RXmlNodeData(XmlNode xmlNode)
            : base(false, true, xmlNode)
        {
        }

        public string Data { get; protected set; }

        /// <summary>
        /// Each text or CDATA child overwrites Data, so only the last segment is kept.
        /// </summary>
        public override void OnData(string data)
        {
            Data = data;
        }

        /// <summary>
        /// Read a node and return its boolean value, which is true only when it is
        /// "true" or "1"
        /// </summary>
        /// <param name="xmlNode"> the node node to scan and return its data value as a boolean</param>
        public static bool ScanBool(XmlNode xmlNode)
        {
            var b = false;
            var node = new RXmlNodeData(xmlNode);
            node.Scan();
            if (!string.IsNullOrEmpty(node.Data))
            {
                // Only the first character is tested, so "TRUE", "t" and "10" give true, while
                // "yes" and "0" give false.
                char ch = char.ToUpper(node.Data[0]);
                b = (ch == 'T' || ch == '1');
            }
            return b;
        }

        /// <summary>
        /// Read a node and return its string value
        /// </summary>
        /// <param name="xmlNode"> the node node to scan and return its data value as a string</param>
        public static string ScanData(XmlNode xmlNode)
        {
            var node = new RXmlNodeData(xmlNode);
            node.Scan();
            // This is null when the node has no text or CDATA child.
            return node.Data;
        }
    }
}
