/*
 * Shows conspect chapters inside a WinForms user control that hosts a WebBrowser. On Load it reads
 * themes.xml from the conspect folder beside the assembly and picks a start chapter. Each page is
 * built from an embedded HTML template, a table of contents made by running the ThemesXSLT
 * stylesheet over themes.xml, and the chapter's body, and then a script block is injected. Script
 * in the page calls back into the public htmcall_ methods through ObjectForScripting to change
 * chapters, open external links or report the splitter width. Files that do not start with one of
 * two markers are decrypted before use.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using HtmlAgilityPack;
using System.Security.Permissions;
using HTMLCore;
using System.Runtime.InteropServices;

namespace Conspect
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public partial class ConspectControl : UserControl
    {
        [Description("Fires when content navigated")]
        [Category("Action")]
        public event UrlNavigatedHandler UrlNavigated;
        public delegate void UrlNavigatedHandler(object sender, ConspUrlEventArgs e);

        /// <summary>
        /// Filled from themes.xml in Window_Load and transformed again on every chapter load, so
        /// AssignHTML relies on Load having run first.
        /// </summary>
        readonly XmlDocument xmlDocConsp;
        /// <summary>
        /// Loaded once in the constructor from the resource, but compiled again by each
        /// LoadChapterHtml call.
        /// </summary>
        readonly XmlDocument themesXslt;

        private IContainer components;
        private WebBrowser webBrowser;

        private static string foldername
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            }
        }

        /// <summary>
        /// With the default ConspectPath this resolves to &lt;assembly folder&gt;\PDD\CONSP.
        /// </summary>
        private string foldernameConsp
        {
            get
            {
                return Path.Combine(foldername, ConspectPath);
            }
        }

        [Description("Relative path to conspect HTML files and images.")]
        [DefaultValue(@"PDD\CONSP")]
        [Category("Data")]
        [Browsable(true)]
        public string ConspectPath
        {
            get;
            set;
        }

        [Description("Conspect start URL")]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Data")]
        public string StartUrl 
        {
            get;
            set;
        }
        
        /// <summary>
        /// This class only writes the value, from htmcall_SaveSpltter, and never reads it.
        /// </summary>
        [Description("Left splitter pane width")]
        [DefaultValue((string)null)]
        [Category("Data")]
        [Browsable(true)]
        public int LeftWidth
        {
            get;
            set;
        }

        public ConspectControl()
        {
            //ganzes xml Dokument
            xmlDocConsp = new XmlDocument();
            themesXslt = new XmlDocument();
            InitializeComponent();
            
            // Sets the runtime value that the DefaultValue attribute above only describes to the
            // designer.
            ConspectPath = @"PDD\CONSP";

            themesXslt.LoadXml(Resource.ThemesXSLT);
            // ElementsFlags is a static HtmlAgilityPack table, so removing this entry changes how
            // every HtmlDocument in the process parses that element, including the chapter parsing
            // below.
            HtmlNode.ElementsFlags.Remove(StringDecryptor.GetTextAt2130());
        }
        
        private void Window_Load(object sender, EventArgs e)
        {
            // In the designer no files are read and only a placeholder page is shown.
            if (this.DesignMode)
            {
                webBrowser.DocumentText = "<p>Preview</p>";
                return;
            }
            string pathToRoot = Path.Combine(foldernameConsp, "themes.xml");
            string seiten_inhalt = ReadConspectFile(pathToRoot);
            xmlDocConsp.LoadXml(seiten_inhalt);
            XmlNode node = xmlDocConsp.SelectSingleNode("/html/head/style/theme");
            if (node != null)
            {
                // The theme's cssPath becomes the start page when StartUrl is empty or when no
                // link in themes.xml has that href. If there is no theme node, StartUrl is used as
                // given. A theme node without a cssPath attribute throws here.
                if (string.IsNullOrEmpty(StartUrl))
                {
                    StartUrl = node.Attributes["cssPath"].Value;
                }
                else if (xmlDocConsp.SelectSingleNode("//link [@href='" + StartUrl + "']") == null)
                {
                    StartUrl = node.Attributes["cssPath"].Value;
                }
            }
            AssignHTML(StartUrl);
            // Exposes this COM-visible control to page script as window.external, which is how the
            // htmcall_ methods are reached.
            webBrowser.ObjectForScripting = this;
            webBrowser.ScrollBarsEnabled = false;
        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!DesignMode)
            {
                // If the control has no parent form yet, Window_Closing is never hooked.
                if (this.ParentForm != null)
                {
                    this.ParentForm.FormClosing += this.Window_Closing;
                }
            }
        }

        private void Window_Closing(object sender, FormClosingEventArgs e)
        {
            if (webBrowser.Document != null)
            {
                // Lets the page's Discard script run before the form closes.
                webBrowser.Document.InvokeScript("Discard");
            }
        }

        protected string ReadConspectFile(string datei)
        {
            var content = string.Empty;
            using (StreamReader stream = new StreamReader(datei))
            {
                content = stream.ReadToEnd();
            }
            // Anything that begins with neither marker is treated as encrypted text and passed
            // through Encrypter.Decrypt.
            if (!content.StartsWith(StringDecryptor.GetTextAt2172()) && !content.StartsWith(StringDecryptor.GetTextAt1854()))
            {
                content = Encrypter.Decrypt(content);
            }
            return content;
        }

        /// <summary>
        /// Assigns the specified chapter
        /// </summary>
        /// <param name="chapter">The chapter identifier or name</param>
        public void AssignHTML(string chapter)
        {
            LoadChapterHtml(chapter);
        }

        /// <summary>
        /// Builds the page from the Conspect template: the contents (ThemesXSLT over themes.xml) and the
        /// chapter's body, with the page script injected; shows it and raises UrlNavigated.
        /// </summary>
        private void LoadChapterHtml(string chapter)
        {
            var chapterDoc = new HtmlAgilityPack.HtmlDocument();
            chapterDoc.LoadHtml(ReadConspectFile(Path.Combine(foldernameConsp, chapter)));
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(Resource.Conspect);
            // Points the template's base element at the chapter file's URI, so that relative
            // images and links in the chapter resolve against the chapter's own folder.
            doc.DocumentNode.SelectSingleNode("//base").SetAttributeValue("href", new Uri(Path.Combine(foldernameConsp, chapter)).AbsoluteUri);
            var xslt = new XslCompiledTransform();
            xslt.Load(themesXslt);
            var contents = new StringWriter();
            xslt.Transform(xmlDocConsp, null, contents);
            doc.DocumentNode.SelectSingleNode("//div[@id='toc']").InnerHtml = contents.ToString();
            // For a fragment with no body element, the whole parsed document is used.
            HtmlNode body = chapterDoc.DocumentNode.SelectSingleNode("//body") ?? chapterDoc.DocumentNode;
            doc.DocumentNode.SelectSingleNode("//div[@id='chapter']").InnerHtml = body.InnerHtml;
            InjectHtmlBlock(ref doc, Resource.ConspJS);
            webBrowser.DocumentText = doc.DocumentNode.OuterHtml;
            // The chapter path, relative to the conspect folder, is what subscribers get as Url.
            if (UrlNavigated != null) UrlNavigated(this, new ConspUrlEventArgs(chapter));
        }

        protected void InjectHtmlBlock(ref HtmlAgilityPack.HtmlDocument doc, string text)
        {
            // Adds an element holding the text as its only text node, placed right after the node
            // the XPath finds. If nothing matches, the document is left unchanged.
            HtmlNode target = doc.DocumentNode.SelectSingleNode(StringDecryptor.GetTextAt1714());
            if (target != null)
            {
                HtmlNode element = doc.CreateElement(StringDecryptor.GetTextAt0());
                element.Attributes.Add(StringDecryptor.GetTextAt2314(), StringDecryptor.GetTextAt2142());
                element.AppendChild(doc.CreateTextNode(text));
                target.ParentNode.InsertAfter(element, target);
            }
        }

        /*This method, if it exist, will be called from conspect*/
        public void htmcall_SaveSpltter(string width)
        {
            // The page may report a fractional width; an empty one leaves the width as it was.
            double parsed;
            // The invariant culture keeps a value such as "250.9" readable under any system
            // locale, and the int cast truncates it to 250.
            if (double.TryParse(width, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out parsed))
                LeftWidth = (int)parsed;
        }

        public void htmcall_Chapter_Clicked(string link, string scroll)
        {
            // A fixed substring is removed before the link is classified.
            link = link.Replace(StringDecryptor.GetTextAt1742(), string.Empty);
            // Links with this prefix never load into the control. They open with the shell only
            // when they parse as absolute URIs that are neither file nor UNC paths, and otherwise
            // they are ignored.
            if (link.StartsWith(StringDecryptor.GetTextAt1558()))
            {
                Uri externalUri;
                if (Uri.TryCreate(link, UriKind.Absolute, out externalUri) && !externalUri.IsFile && !externalUri.IsUnc)
                {
                    System.Diagnostics.Process.Start(externalUri.AbsoluteUri);
                }
                return;
            }
            // The control is disabled and shows a wait cursor while the chapter is rebuilt
            // synchronously.
            Cursor = Cursors.WaitCursor;
            this.Enabled = false;

            AssignHTML(link);

            this.Enabled = true;
            Cursor = Cursors.Default;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a single WebBrowser docked to fill the control, with drag-drop, the context menu
        /// and shortcuts turned off and script errors suppressed, and hooks Load to Window_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.webBrowser = new WebBrowser();
            this.SuspendLayout();
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Dock = DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new Point(0, 0);
            this.webBrowser.MinimumSize = new Size(20, 20);
            this.webBrowser.Name = StringDecryptor.GetTextAt82();
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.Size = new Size(640, 480);
            this.webBrowser.TabIndex = 0;
            this.webBrowser.WebBrowserShortcutsEnabled = false;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.webBrowser);
            this.Name = StringDecryptor.GetTextAt2322();
            this.Size = new Size(640, 480);
            this.Load += new EventHandler(this.Window_Load);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Carries the chapter path that was passed to AssignHTML.
    /// </summary>
    public class ConspUrlEventArgs : EventArgs
    {
        public string Url
        {
            get;
            private set;
        }

        public ConspUrlEventArgs(string url)
        {
            Url = url;
        }
    }
}
