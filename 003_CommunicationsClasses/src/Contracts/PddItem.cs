/*
 * A serializable entry with a number, a URL name, a basic flag and a sort key, all set by the
 * second constructor.
 */
using System;
using System.Xml.Serialization;

namespace CommunicationsClasses.Contracts
{
    [Serializable]
    public class PddItem
    {
        public string Number { get; set; }
        public string UrlName { get; set; }
        public bool IsBasic { get; set; }
        /// <summary>
        /// The sort key is a string, so ordering by it is textual, e.g. "10" sorts before "9".
        /// </summary>
        public string ItemSortOrder { get; set; }
        /// <summary>
        /// The empty constructor lets serializers create the object before setting its properties.
        /// </summary>
        public PddItem() { }
        public PddItem(string number, string urlName, bool isBasic, string itemSortOrder)
        {
            Number = number;
            UrlName = urlName;
            IsBasic = isBasic;
            ItemSortOrder = itemSortOrder;
        }
    }
}
