// Stands in for the Windows Runtime's Windows.UI.Notifications and Windows.Data.Xml.Dom: the toast
// template is built for real with System.Xml, and since Windows' notification centre is the host of
// shown toasts, Show keeps each one in ToastNotifier.Shown.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows.Data.Xml.Dom
{
    public interface IXmlNode
    {
        string NodeName { get; }
        object NodeValue { get; set; }
        IXmlNode AppendChild(IXmlNode newChild);
    }

    public class XmlNode : IXmlNode
    {
        internal readonly System.Xml.XmlNode Node;

        internal XmlNode(System.Xml.XmlNode node)
        {
            Node = node;
        }

        public string NodeName => Node.Name;

        public object NodeValue { get => Node.Value; set => Node.Value = (string)value; }

        public IXmlNode AppendChild(IXmlNode newChild)
        {
            Node.AppendChild(((XmlNode)newChild).Node);
            return newChild;
        }

        internal static IXmlNode Wrap(System.Xml.XmlNode node) => node is System.Xml.XmlElement ? new XmlElement(node) : new XmlNode(node);
    }

    public class XmlElement : XmlNode
    {
        internal XmlElement(System.Xml.XmlNode node) : base(node)
        {
        }

        public XmlNamedNodeMap Attributes => new XmlNamedNodeMap(Node.Attributes);
    }

    public class XmlNamedNodeMap : IEnumerable<IXmlNode>
    {
        private readonly System.Xml.XmlAttributeCollection attributes;

        internal XmlNamedNodeMap(System.Xml.XmlAttributeCollection attributes)
        {
            this.attributes = attributes;
        }

        public IEnumerator<IXmlNode> GetEnumerator() => attributes.Cast<System.Xml.XmlNode>().Select(XmlNode.Wrap).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XmlNodeList
    {
        private readonly System.Xml.XmlNodeList nodes;

        internal XmlNodeList(System.Xml.XmlNodeList nodes)
        {
            this.nodes = nodes;
        }

        public IXmlNode this[int index] => XmlNode.Wrap(nodes[index]);
    }

    public class XmlDocument : XmlNode
    {
        internal XmlDocument(string xml) : base(new System.Xml.XmlDocument())
        {
            ((System.Xml.XmlDocument)Node).LoadXml(xml);
        }

        public XmlNodeList GetElementsByTagName(string tagName) => new XmlNodeList(((System.Xml.XmlDocument)Node).GetElementsByTagName(tagName));

        public IXmlNode CreateTextNode(string data) => new XmlNode(((System.Xml.XmlDocument)Node).CreateTextNode(data));
    }
}

namespace Windows.UI.Notifications
{
    using Windows.Data.Xml.Dom;

    public enum ToastTemplateType
    {
        ToastImageAndText02
    }

    public class ToastNotification
    {
        public ToastNotification(XmlDocument content)
        {
            Content = content;
        }

        public XmlDocument Content { get; }
    }

    public class ToastNotifier
    {
        public static readonly List<ToastNotification> Shown = new List<ToastNotification>();

        public void Show(ToastNotification notification)
        {
            Shown.Add(notification);
        }
    }

    public static class ToastNotificationManager
    {
        /// <summary>
        /// ToastImageAndText02: an image, a bold first text line and a second line, all empty.
        /// </summary>
        public static XmlDocument GetTemplateContent(ToastTemplateType type) =>
            new XmlDocument($"<toast><visual><binding template=\"{type}\"><image id=\"1\" src=\"\"/><text id=\"1\"></text><text id=\"2\"></text></binding></visual></toast>");

        /// <summary>
        /// The application id is ignored here and each call gives a new notifier, while Windows
        /// uses that id to name the app the toasts come from.
        /// </summary>
        public static ToastNotifier CreateToastNotifier(string applicationId) => new ToastNotifier();
    }
}
