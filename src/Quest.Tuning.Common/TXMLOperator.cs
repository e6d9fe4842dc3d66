using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Quest.Tuning.Common
{
    /// <summary>
    /// The kind of a message that an engine returns, named by the root element's MessageType attribute.
    /// Error marks a result message: the data of a dispatched job or a real error, which
    /// TSqlsvrCommon.IsErrorMessage tells apart.
    /// </summary>
    public enum TMessageType
    {
        Normal = 0,
        Wait = 1,
        Invalid = 2,
        Error = 3,
        Complete = 4
    }

    public static class TXMLOperator
    {
        public const string C_MessageType = "MessageType";

        public static readonly XmlWriterSettings InterWriteSettings = new XmlWriterSettings
        {
            OmitXmlDeclaration = true
        };

        /// <summary>Reads forward until an element of that name; the reader stands on it.</summary>
        public static bool gotoNode(XmlReader aReader, string aNodeName)
        {
            while (aReader.Read())
            {
                if (aReader.NodeType == XmlNodeType.Element && aReader.Name == aNodeName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The current element with its subtree; the reader stands on its end, so that the caller's Read goes on to the next node.</summary>
        public static string readNodeTreeString(XmlReader aReader)
        {
            StringBuilder sb = new StringBuilder();
            using (XmlReader subtree = aReader.ReadSubtree())
            using (XmlWriter writer = XmlWriter.Create(sb, InterWriteSettings))
            {
                writer.WriteNode(subtree, true);
            }
            return sb.ToString();
        }

        /// <summary>The text of the current element; the reader stands on its end.</summary>
        public static string readNodeValue(XmlReader aReader)
        {
            StringBuilder sb = new StringBuilder();
            if (!aReader.IsEmptyElement)
            {
                while (aReader.Read() && aReader.NodeType != XmlNodeType.EndElement)
                {
                    sb.Append(aReader.Value);
                }
            }
            return sb.ToString();
        }

        public static DateTime readNodeValueToDateTime(XmlReader aReader)
        {
            string value = readNodeValue(aReader);
            return string.IsNullOrEmpty(value) ? DateTime.MinValue : XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.RoundtripKind);
        }

        public static void WriteNode(XmlWriter aWriter, string aNodeName, string aValue, bool aAsCData)
        {
            aWriter.WriteStartElement(aNodeName);
            if (aAsCData && !string.IsNullOrEmpty(aValue) && !aValue.Contains("]]>"))
            {
                aWriter.WriteCData(aValue);
            }
            else
            {
                aWriter.WriteString(aValue ?? string.Empty);
            }
            aWriter.WriteEndElement();
        }

        public static TMessageType getMessageType(string aXml)
        {
            using (XmlReader reader = XmlReader.Create(new StringReader(aXml)))
            {
                reader.MoveToContent();
                string type = reader.GetAttribute(C_MessageType);
                return string.IsNullOrEmpty(type) ? TMessageType.Normal : (TMessageType)Enum.Parse(typeof(TMessageType), type);
            }
        }
    }
}
