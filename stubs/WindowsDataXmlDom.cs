// Stands in for Windows.Data.Xml.Dom, the Windows Runtime XML DOM (Windows 8 and later), whose
// metadata no registry serves for net48. Only the members ICCMetro's MetroToast calls, working
// over System.Xml.
using System.Xml;

namespace Windows.Data.Xml.Dom
{
    /// <summary>
    /// Only three members of the Windows Runtime IXmlNode are declared here; the real interface
    /// also has NodeName, ParentNode, ChildNodes and more.
    /// </summary>
    public interface IXmlNode
    {
        object NodeValue { get; set; }
        XmlNamedNodeMap Attributes { get; }
        IXmlNode AppendChild(IXmlNode newChild);
    }

    public sealed class XmlDocument
    {
        internal readonly System.Xml.XmlDocument Document = new System.Xml.XmlDocument();

        public void LoadXml(string xml)
        {
            Document.LoadXml(xml);
        }

        public string GetXml()
        {
            return Document.OuterXml;
        }

        public XmlNodeList GetElementsByTagName(string tagName)
        {
            return new XmlNodeList(Document.GetElementsByTagName(tagName));
        }

        public IXmlNode CreateTextNode(string data)
        {
            return new XmlNodeAdapter(Document.CreateTextNode(data));
        }
    }

    public sealed class XmlNodeList
    {
        private readonly System.Xml.XmlNodeList _nodes;

        internal XmlNodeList(System.Xml.XmlNodeList nodes)
        {
            _nodes = nodes;
        }

        public int Length
        {
            get { return _nodes.Count; }
        }

        public IXmlNode this[int index]
        {
            get { return new XmlNodeAdapter(_nodes[index]); }
        }
    }

    public sealed class XmlNamedNodeMap
    {
        private readonly XmlAttributeCollection _attributes;

        internal XmlNamedNodeMap(XmlAttributeCollection attributes)
        {
            _attributes = attributes;
        }

        public IXmlNode GetNamedItem(string name)
        {
            XmlAttribute attribute = _attributes == null ? null : _attributes[name];
            return attribute == null ? null : new XmlNodeAdapter(attribute);
        }
    }

    internal sealed class XmlNodeAdapter : IXmlNode
    {
        internal readonly XmlNode Node;

        internal XmlNodeAdapter(XmlNode node)
        {
            Node = node;
        }

        public object NodeValue
        {
            get { return Node.Value; }
            set { Node.Value = (value == null) ? null : value.ToString(); }
        }

        public XmlNamedNodeMap Attributes
        {
            get { return new XmlNamedNodeMap(Node.Attributes); }
        }

        public IXmlNode AppendChild(IXmlNode newChild)
        {
            Node.AppendChild(((XmlNodeAdapter)newChild).Node);
            return newChild;
        }
    }
}
