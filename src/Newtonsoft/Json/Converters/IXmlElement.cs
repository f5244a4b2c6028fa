/*
 * Element node that takes attribute nodes and maps a namespace URI to its prefix.
 */
using System.Xml.Serialization;

namespace Newtonsoft.Json.Converters
{
    internal interface IXmlElement : IXmlNode
    {
        void SetAttributeNode(IXmlNode attribute);
        string GetPrefixOfNamespace(string namespaceURI);
    }
}
