using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CommunicationsClasses.Others
{
    /// <summary>
    /// A node of the learning programmes' settings tree (LearningProgs.xml beside the program): an
    /// element whose attributes are its values, found by its uid attribute or by its element name.
    /// </summary>
    public class LearningProgsNode
    {
        private readonly XElement element;

        public LearningProgsNode(XElement element)
        {
            this.element = element;
        }

        internal static LearningProgsNode Load()
        {
            return new LearningProgsNode(XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LearningProgs.xml")));
        }

        /// <summary>
        /// The first node below this one whose uid is the given id, or null.
        /// </summary>
        public LearningProgsNode TryFindChildByUid(int uid)
        {
            XElement found = element.Descendants().FirstOrDefault(e => (string)e.Attribute("uid") == uid.ToString());
            return found == null ? null : new LearningProgsNode(found);
        }

        public LearningProgsNode this[string name]
        {
            get
            {
                XElement child = element.Element(name);
                return child == null ? null : new LearningProgsNode(child);
            }
        }

        /// <summary>
        /// The node's value of that name; with inherit, the nearest ancestor's when the node has none.
        /// </summary>
        public string Value(string name, bool inherit)
        {
            for (XElement e = element; e != null; e = inherit ? e.Parent : null)
            {
                XAttribute value = e.Attribute(name);
                if (value != null)
                    return value.Value;
            }
            return null;
        }
    }
}
