namespace IPDDLib.XML
{
    using System.Collections.Generic;
    using System.Xml.XPath;

    /// <summary>
    /// Additions of the PDD document: the &lt;addition ref="id"&gt; elements, found by the id of the item they belong to.
    /// </summary>
    public class Additions
    {
        private readonly Dictionary<string, List<XPathNavigator>> m_additions = new Dictionary<string, List<XPathNavigator>>();

        public Additions(XPathNavigator documentNav)
        {
            foreach (XPathNavigator nav in documentNav.Select("//addition[@ref]"))
            {
                string id = nav.GetAttribute("ref", string.Empty);
                if (!m_additions.ContainsKey(id)) m_additions[id] = new List<XPathNavigator>();
                m_additions[id].Add(nav.Clone());
            }
        }

        /// <summary>
        /// The additions that belong to the item with the given id; empty when there are none.
        /// </summary>
        public IEnumerable<XPathNavigator> GetAdditions(string id)
        {
            List<XPathNavigator> list;
            if (id != null && m_additions.TryGetValue(id, out list)) return list;
            return new XPathNavigator[0];
        }
    }
}
