using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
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
        public void PddFileEncryption_RoundTripsWithResourceKey()
        {
            string key = new ResourceManager("IPDDLib.Resource", typeof(IPDDLib.IPDD).Assembly).GetString("Key");
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(key);
            var doc = new XmlDocument();
            doc.LoadXml("<pdd><item id='1.1'>Общие положения</item></pdd>");
            string plain = doc.OuterXml;

            // As IPDD.EmcryptXmlDocument encrypts and IPDD.DecryptXmlDocument decrypts (their key name is hidden).
            var enc = new EncryptedXml(doc);
            enc.AddKeyNameMapping("k", rsa);
            EncryptedXml.ReplaceElement(doc.DocumentElement, enc.Encrypt(doc.DocumentElement, "k"), false);
            Assert.Equal("EncryptedData", doc.DocumentElement.LocalName);

            var loaded = new XmlDocument();
            loaded.LoadXml(doc.OuterXml);
            // Mono's CryptoConfig maps no xmlenc algorithm URIs.
            CryptoConfig.AddAlgorithm(typeof(RijndaelManaged), EncryptedXml.XmlEncAES256Url);
            var dec = new EncryptedXml(loaded);
            var keyOnly = new RSACryptoServiceProvider();
            keyOnly.FromXmlString(key);
            dec.AddKeyNameMapping("k", keyOnly);
            dec.DecryptDocument();
            Assert.Equal(plain, loaded.OuterXml);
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
