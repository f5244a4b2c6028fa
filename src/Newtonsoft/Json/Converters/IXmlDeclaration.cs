/*
 * XML declaration node: read-only Version, with settable Encoding and Standalone strings.
 */
using System.Xml.Serialization;

namespace Newtonsoft.Json.Converters
{
    internal interface IXmlDeclaration : IXmlNode
    {
        string Version { get; }
        string Encoding { get; set; }
        string Standalone { get; set; }
    }
}
