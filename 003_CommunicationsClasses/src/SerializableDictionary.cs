/*
 * Dictionary that XmlSerializer can write and read through IXmlSerializable. WriteXml emits one
 * item element per pair, and ReadXml expects exactly that layout inside the wrapper element. It
 * rebuilds each key and value with DataContractSerializer from the type name stored alongside it.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CommunicationsClasses
{
    [XmlRoot("Dictionary")]
    public class SerializableDictionary<TKey, TValue>
        : Dictionary<TKey, TValue>, IXmlSerializable
    {
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Each pair is an item element whose key and value carry their runtime type, so object
        /// values (lists and other contracts) read back as what was written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            foreach (KeyValuePair<TKey, TValue> pair in this)
            {
                writer.WriteStartElement("item");
                WritePart(writer, "key", pair.Key);
                WritePart(writer, "value", pair.Value);
                writer.WriteEndElement();
            }
        }

        public void ReadXml(XmlReader reader)
        {
            // The wrapper's start tag is consumed here. An empty wrapper such as <Dictionary/> has
            // no end tag, so reading stops at once.
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            if (isEmpty)
                return;
            // The loop continues while the next content is an element, meaning another item. The
            // final ReadEndElement then consumes the wrapper's end tag.
            while (reader.MoveToContent() == XmlNodeType.Element)
            {
                reader.ReadStartElement("item");
                TKey key = (TKey)ReadPart(reader, "key");
                TValue value = (TValue)ReadPart(reader, "value");
                reader.ReadEndElement();
                Add(key, value);
            }
            reader.ReadEndElement();
        }

        private static void WritePart(XmlWriter writer, string name, object part)
        {
            writer.WriteStartElement(name);
            // A null part becomes an empty element with no type attribute, which ReadPart turns
            // back into null.
            if (part != null)
            {
                writer.WriteAttributeString("type", part.GetType().AssemblyQualifiedName);
                new DataContractSerializer(part.GetType()).WriteObject(writer, part);
            }
            writer.WriteEndElement();
        }

        private static object ReadPart(XmlReader reader, string name)
        {
            reader.MoveToContent();
            string typeName = reader.GetAttribute("type");
            if (typeName == null)
            {
                reader.Skip();
                return null;
            }
            reader.ReadStartElement(name);
            // The stored assembly-qualified name must resolve in the reading process, because
            // GetType with throwOnError set to true throws rather than returning null.
            object part = new DataContractSerializer(Type.GetType(typeName, true)).ReadObject(reader);
            reader.ReadEndElement();
            return part;
        }
    }
}
