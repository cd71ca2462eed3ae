using System;
using System.IO;
using System.Linq;
using System.Xml;
using IPDDLib.XML;
using Xunit;

namespace Program.Tests
{
    public class IpddTests
    {
        [Fact]
        public void Additions_FoundByItemId_NeverNull()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<pdd><item id='1.1'/><addition ref='1.1'>a</addition><addition ref='2.1'>b</addition><addition ref='1.1'>c</addition></pdd>");
            var additions = new Additions(doc.CreateNavigator());
            Assert.Equal(new[] { "a", "c" }, additions.GetAdditions("1.1").Select(n => n.Value));
            Assert.Empty(additions.GetAdditions("9.9"));
        }

        [Fact]
        public void History_AddItem_KeepsTheCurrentEntry_WhenTheLastTwoAreEqual()
        {
            var history = new IPDD.History();
            int count = 0;
            IPDD.History.Item current = null;
            history.ChangeItems += (s, e) => count = e.items.Count;
            history.ChangeItemCurrent += (s, e) => current = e.Item;
            history.AddItem(new IPDD.History.Item("a", "a.htm", "a.htm"));
            history.AddItem(new IPDD.History.Item("b", "b.htm", "b.htm"));
            history.AddItem(new IPDD.History.Item("b", "b.htm", "b.htm"));
            var added = new IPDD.History.Item("c", "c.htm", "c.htm");

            history.AddItem(added);
            Assert.Equal(4, count);
            Assert.Same(added, current);
        }

        [Fact]
        public void Constructor_StopsAtHiddenPathParts()
        {
            string dir = Path.GetTempPath();
            // The data and script folder names come from the blank hidden table: Path.Combine refuses them.
            Assert.Throws<ArgumentException>(() => new IPDDLib.IPDD(dir, "pdd.xml", dir, true));
        }
    }
}
