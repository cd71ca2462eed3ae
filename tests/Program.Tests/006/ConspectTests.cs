using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using Conspect;
using Xunit;

namespace Program.Tests
{
    public class ConspectTests
    {
        // themes.xml and start.htm ship in 006_Conspect/PDD/CONSP and are copied to the output folder.
        static readonly string ConspDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PDD", "CONSP");

        // Load is raised when the control is shown in a form.
        static Exception Show(ConspectControl control)
        {
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler h = (s, e) => thrown = e.Exception;
            Application.ThreadException += h;
            using (var form = new Form())
            {
                form.Controls.Add(control);
                thrown = Record.Exception(() => form.Show()) ?? thrown;
            }
            Application.ThreadException -= h;
            return thrown;
        }

        [Fact]
        public void Load_ReadsThemesAndChapter_StopsAtHiddenInjectXPath()
        {
            using (var control = new ConspectControl { ConspectPath = ConspDir })
            {
                Exception e = Show(control);
                Assert.Equal("start.htm", control.StartUrl);
                // The chapter, template and contents are read; InjectHtmlBlock then selects its target
                // with a hidden XPath, blank here: the page is never shown.
                Assert.IsAssignableFrom<XPathException>(e);
            }
        }

        [Fact]
        public void ChapterClicked_StopsAtHiddenLinkPrefix()
        {
            using (var control = new ConspectControl { ConspectPath = ConspDir })
            {
                Assert.Throws<ArgumentException>(() => control.htmcall_Chapter_Clicked("start.htm", "0"));
                Assert.True(control.Enabled);
            }
        }

        [Fact]
        public void Encrypter_RoundTripsTextAndFiles()
        {
            string plainPath = Path.Combine(ConspDir, "themes.xml");
            string encrypted = Encrypter.EncryptFile(plainPath);
            Assert.False(encrypted.StartsWith("<"));
            string encPath = Path.GetTempFileName();
            File.WriteAllText(encPath, encrypted);
            Assert.Equal(File.ReadAllText(plainPath), Encrypter.DecryptFile(encPath));
            Assert.Equal("глава", Encrypter.Decrypt(Encrypter.Encrypt("глава")));
            Assert.NotEqual(Encrypter.Encrypt("глава"), Encrypter.Encrypt("глава"));
        }

        [Fact]
        public void EncryptedThemes_NotDecrypted_BlankPlainPrefixesMatchAnyText()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "themes.xml"), Encrypter.EncryptFile(Path.Combine(ConspDir, "themes.xml")));
            using (var control = new ConspectControl { ConspectPath = dir })
                Assert.IsAssignableFrom<XmlException>(Show(control));
        }
    }
}
