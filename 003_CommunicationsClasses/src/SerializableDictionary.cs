using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;

namespace CommunicationsClasses
{
    /// <summary>
    /// Serializes under the XML element name "Dictionary".
    /// </summary>
    [XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            // IXmlSerializable requires this method, and it returns null because no schema is
            // supplied.
            return null;
        }
    }
}
