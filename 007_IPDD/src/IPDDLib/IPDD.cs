using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Collections.Generic;
using System.Security.Cryptography.Xml;
using System.Security.Cryptography;
using System.Text;
using IPDDLib.XML;
using LookupStrings = global::IPDD.LookupStrings;

namespace IPDDLib
{
    public class IPDD
    {
		#region public variables

		public readonly string Title;
		public readonly string DataFilePath;
		/// <summary>
		/// The full directory path of the xslt scripts
		/// </summary>
        public readonly string SourceScriptsPath;
		
		/// <summary>
		/// The relative web directory path of the xslt scripts
		/// <example>scripts/xslt/</example>
		/// </summary>
		public readonly string TargetScriptsPath;
        private readonly string m_IpddFileName;
		public System.Xml.XmlDocument Document;

		public string EncryptionKey
		{
			get { return Resource.Key; }
		}
		#endregion public variables

		#region private variables

		private string m_full_text;
		private Additions m_IPDDAdditions;

        private readonly string m_keyName;
        private readonly bool m_formatOutputXml;
		#endregion private variables

		#region constructors

		public IPDD(string workingDirectory, string iPDDFilename, string iPDDFileWebDirectory, bool formatOutputXml)
        {
			m_full_text = string.Empty;
            m_keyName = (string)LookupStrings.ReadString220x14();
			this.DataFilePath = Path.GetFullPath(Path.Combine(workingDirectory, (string)LookupStrings.ReadString196x6()));
			this.SourceScriptsPath = Path.GetFullPath(Path.Combine(workingDirectory, (string)LookupStrings.ReadString140x6()));
            this.TargetScriptsPath = Path.Combine(iPDDFileWebDirectory, (string)LookupStrings.ReadString140x6());
            TargetScriptsPath = TargetScriptsPath.Replace((string)LookupStrings.ReadString138x2(), (string)LookupStrings.ReadString130x2());
			this.m_IpddFileName = iPDDFilename;
			this.m_formatOutputXml = formatOutputXml;
            LoadIPDDFile();
		}
        #endregion constructors


        #region file open

		/// <summary>
        /// Loads the IPDD file and decrypts it if it is encrypted
        /// </summary>
        private bool LoadIPDDFile()
        {
			if (!string.IsNullOrEmpty(DataFilePath) && !string.IsNullOrEmpty(m_IpddFileName))
            {
                string path = Path.Combine(DataFilePath, m_IpddFileName);

                if (File.Exists(path))
                {
					Document = new System.Xml.XmlDocument();
					// With no resolver, external DTDs and entities referenced by the file are not
					// fetched during loading.
					Document.XmlResolver = null;
					Document.Load(path);					
				    System.Xml.XmlNode node = Document.DocumentElement;

                    //IPDD verschlüsselt?
                    if (node != null && node.Name.Equals((string)LookupStrings.ReadString84x26()))
                    {
						// DecryptDocument replaces the encrypted element in place, so the returned
						// document is the same instance that was loaded.
						Document = DecryptXmlDocument(Document);
                    }
					
					// Create the Xml Additions:
					m_IPDDAdditions = new Additions(this.GetXPathNavigator);
					
					// The full text is rendered once at load time and later reused by
					// GetHtmlTableContent.
					m_full_text = this.GetDocumentText(
						this.GetXPathNavigator, (string)LookupStrings.ReadString288x24(), null);
					return true;
				}
			}
			// False is returned when either path part is empty or the file is missing; Document
			// and the cached text then keep their earlier values.
			return false;
		}

		/// <summary>
        /// This function loads the IPDD File for the first time
        /// or after resetting it by open a PDD
        /// </summary>
        public bool ReLoadIPDDFile()
        {
            return this.LoadIPDDFile();
        }

        public XPathNavigator GetXPathNavigator
        {
            get
            {
                if(Document == null)  return null;
                
                return Document.CreateNavigator();				
			}
		}
		#endregion file open
		#region encrypt/decrypt IPDD
		/// <summary>
        /// Encrypt XmlDocument using RSA alg.
        /// </summary>
		public XmlDocument EncryptXmlDocument()
		{
			// The document element is encrypted as a whole, so the saved file contains only the
			// encrypted data in its place.
			System.Xml.XmlElement xmlDocumentElement = Document.DocumentElement;
   
            // generate a RSA key
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();

            // Write the RSA key to a file
            // this file will be used as a decryption key
            using (TextWriter keyFile = new StreamWriter(Path.Combine(this.DataFilePath, (string)LookupStrings.ReadString1588x14())))
            {
                keyFile.Write(rsaProvider.ToXmlString(true));
            }

            // Create an EncryptedXml object for XmlDocument
            EncryptedXml eXml = new EncryptedXml(Document);

            // Add a key name mapping for that the Decrypt method could find
            // the correct rsaKey for the correct encrypted data
            eXml.AddKeyNameMapping(this.m_keyName, rsaProvider);

            // encrypt the entire XmlDocument
            EncryptedData encElement = eXml.Encrypt(xmlDocumentElement, m_keyName);

            // and replace the XmlDocument with the encrypted data
            EncryptedXml.ReplaceElement(xmlDocumentElement, encElement, false);

			// Write the output File and save it.
            Document.Save(Path.Combine(DataFilePath, Path.GetFileNameWithoutExtension(m_IpddFileName) + (string)LookupStrings.ReadString1416x8() + Path.GetExtension(m_IpddFileName)));
			
            return Document;							 
        }

        /// <summary>
        /// Decrypt encrypted XmlDocument using RSA alg.
        /// </summary>
        /// <param name="encDocument">The encrypted XmlDocument.</param>
		private XmlDocument DecryptXmlDocument(XmlDocument encDocument)
		{
			// Get the RSACryptoServiceProvider instance to decrypt
            RSACryptoServiceProvider rsaProvider = new RSACryptoServiceProvider();

            XmlDocument doc = new XmlDocument();
			// Loading the key into an XmlDocument first makes malformed key text fail here with an
			// XML error, before the provider parses it.
			doc.LoadXml(EncryptionKey);
            rsaProvider.FromXmlString(doc.OuterXml);

            /* Create an EncryptedXml object and add the key name
             * mapping, so the Decrypt method would be able to
             * compare the right key with the right encrypted data
             */
            EncryptedXml eXml = new EncryptedXml(encDocument);
            eXml.AddKeyNameMapping(m_keyName, rsaProvider);

            // decrypt all documents that were added to the list
            eXml.DecryptDocument();

            return encDocument;
		}	
		#endregion encrypt/decrypt IPDD
		#region GetHtmlPDD
		/// <summary>
		/// Ersetzt den ersten Wiederholungsteil und entfernt den letzten Wiederholungsteil aus dem Dokumenttext
		/// </summary>
		/// <param name="doc_text">Text des Dokumentes</param>
		/// <returns>gibt den geänderten Dokumenttext zurück</returns>
		private static string AddAdditionalTableContent(string doc_text)
		{
			//search for the first region
			int startIndex = doc_text.IndexOf((string)LookupStrings.ReadString588x14());
			// The region starts at the last marker before the first match and ends at the next
			// marker after it; if the search text is absent, IndexOf returns -1 and LastIndexOf
			// throws.
			int startOfRegion = doc_text.LastIndexOf((string)LookupStrings.ReadString476x6(), startIndex);
			int stopOfRegion = doc_text.IndexOf((string)LookupStrings.ReadString476x6(), startIndex);
			string regionToReplace = doc_text.Substring(startOfRegion, stopOfRegion - startOfRegion);
			// Replace acts on every occurrence of the region text, not only the first one.
			string replacedString = doc_text.Replace(regionToReplace, (string)LookupStrings.ReadString472x944());

			//search for the last region
			int firstIndex = doc_text.IndexOf((string)LookupStrings.ReadString1506x14());
			startOfRegion = doc_text.LastIndexOf((string)LookupStrings.ReadString476x6(), firstIndex);
			// The removed region runs from the marker before the first match to the end of the
			// closing marker after the last match, so everything between them is dropped as well.
			int lastIndex = doc_text.LastIndexOf((string)LookupStrings.ReadString1506x14());
			stopOfRegion = doc_text.IndexOf((string)LookupStrings.ReadString670x10(), lastIndex);
			regionToReplace = doc_text.Substring(startOfRegion, stopOfRegion - startOfRegion + ((string)LookupStrings.ReadString670x10()).Length);
			// The removal is applied to the already replaced text; if the first replacement
			// changed text inside this region, the region no longer matches and nothing is
			// removed.
			return replacedString.Replace(regionToReplace, string.Empty);
        }
		#endregion GetHtmlPDD
		#region GetHtmlTableContent
		/// <summary>
		/// Methode zum suchen nach einer ID in der IPDD und anzeigen einer HTML-Version
		/// </summary>
		/// <param name="ID">ID in dem IPDD-Objekt</param>
		/// <returns>Text in form von HTML des IPDD-Elemets</returns>
		public string GetHtmlTableContent(string ID, bool add_addition)
		{
			// Any failure while locating the region makes the catch return the unmodified text,
			// including cases where the ID is not found.
			string text = m_full_text;
			try
			{
				if (add_addition)
				{
					text = IPDD.AddAdditionalTableContent(m_full_text);
				}
				//entfernen vorangestellter Zeichen falls vorhanden
				ID = IPDD.ExtractID(ID);

				//suche Start und Ende der zu ersetzende Region
				int idIndex = text.IndexOf(ID);
				int regionStart = text.LastIndexOf((string)LookupStrings.ReadString432x10(), idIndex);
				int firstClose = text.IndexOf((string)LookupStrings.ReadString470x2(), regionStart + 1);
				int secondClose = text.IndexOf((string)LookupStrings.ReadString470x2(), firstClose + 1);
				// The content between the first two closing markers after the start is removed and
				// then replaced by the inserted text at the same position.
				string cutText = text.Remove(firstClose + 1, secondClose - (firstClose + 1));
				return cutText.Insert(firstClose + 1, (string)LookupStrings.ReadString442x28());

			}
			catch
			{
				return text;
			}
		}
		#endregion GetHtmlTableContent
		#region GetHtmlPDD
		/// <summary>
		/// Methode zum suchen nach einer ID in der IPDD und anzeigen einer HTML-Version
		/// </summary>
		/// <param name="xPath"></param>
		/// <param name="clearID">ID des gefundenen Elementes</param>
		/// <returns>Text in form von HTML des IPDD-Elemets</returns>
		public string GetHtmlPDD(string xPath, ref string clearID)
		{
			//entfernen vorangestellter Zeichen falls vorhanden
			string id = IPDD.ExtractID(xPath);
			string tableXPath;
			string[] scriptParameters = null;

			// Wenn keine Id mit den bekannten Identifikatoren vorhanden ist dann fest die <ch> verwenden
			if(!string.IsNullOrEmpty(id))
			{
				// These special IDs do not name an element; the rendering then uses a fixed
				// element and passes the special ID to the transform as a parameter.
				if(id == (string)LookupStrings.ReadString362x10() || id == (string)LookupStrings.ReadString278x10()
					|| id == (string)LookupStrings.ReadString210x10() || id == (string)LookupStrings.ReadString154x10())
				{
					tableXPath = id;
					id = (string)LookupStrings.ReadString132x6();
					if(!string.IsNullOrEmpty(tableXPath))
					{
						scriptParameters = new string[] {(string)LookupStrings.ReadString110x20(), tableXPath};
					}
				}				
			}

			XPathNavigator nav = null, tailNav = null;

			GetXPathNavigators(id, ref nav, ref tailNav);
			if (nav == null)
			{
				clearID = string.Empty;
				return string.Empty;
			}
			
			clearID = nav.GetAttribute((string)LookupStrings.ReadString70x4(), string.Empty);			
			// tailNav cannot be null here, because navID is only set after the tail has been
			// found.
			return GetDocumentText(nav, tailNav.Value, scriptParameters);
		}

		/// <summary>
		/// Methode zum suchen nach einer ID in der IPDD und anzeigen einer HTML-Version
		/// </summary>
		/// <param name="id">ID in dem IPDD-Objekt</param>
		/// <returns>Text in form von HTML des IPDD-Elemets</returns>
		public string GetHtmlPDD(string id)
		{
			string clearID = null;
			return GetHtmlPDD(id, ref clearID);
		}
		#endregion GetHtmlPDD
		#region XML transformation
		/// <summary>
		/// Gibt den Text des XML-Dokumentes in Form von HTML zurück.
		/// </summary>
		/// <returns></returns>
		public string GetDocumentText(XPathNavigator nav, string xsltName, string[] scriptParameters)
		{
			string text = string.Empty;
			// The transform file is picked by name from the data directory; if it does not exist
			// the method returns an empty string instead of throwing.
			string xslPath = Path.Combine(this.DataFilePath, xsltName + (string)LookupStrings.ReadString1628x10());
			
			if (!File.Exists(xslPath))
			{
				return string.Empty;
			}
			
			XslCompiledTransform xslDoc = new XslCompiledTransform();
			xslDoc.Load(xslPath);
			
			MemoryStream mstream = null;
			try 
			{
				mstream = new MemoryStream();

				XmlTextWriter writer = new XmlTextWriter(mstream, Encoding.Default);
				try 
				{
					// The local is cleared because the writer now owns the stream and disposes it;
					// clearing it keeps the outer finally from disposing the stream a second time.
					mstream = null;
					if (m_formatOutputXml) 
					{
						writer.Formatting = System.Xml.Formatting.Indented;
						writer.Indentation = 2;
					}

					XsltArgumentList xslArg = new XsltArgumentList();
					xslArg.AddExtensionObject((string)LookupStrings.ReadString1550x22(), new IPDDLib.XML.Scripts(this.SourceScriptsPath, this.TargetScriptsPath));

					// Add List of Parameters to XSLT processor
					if (scriptParameters != null)
					{
						// Parameters come in name/value pairs, so an even-length array is
						// expected; an odd length makes the read of the value at i + 1 throw.
						for (int i = 0; i < scriptParameters.Length; i += 2)
							xslArg.AddParam(scriptParameters[i], string.Empty, scriptParameters[i + 1]);
					}

					xslDoc.Transform(nav, xslArg, writer);

					writer.Flush();

					text = Encoding.Default.GetString(((MemoryStream)writer.BaseStream).ToArray());

					// Remove markers from the output.
					text = text.Replace((string)LookupStrings.ReadString1520x54(), string.Empty).Replace((string)LookupStrings.ReadString430x2(), string.Empty);
				} 
				finally 
				{
					if (writer != null) writer.Dispose();
				}
			} 
			finally 
			{
				if (mstream != null) mstream.Dispose();
			}
			return text;
		}

		/// <summary>
		/// Extract a PDD Element-ID if the id contains a prefix
		/// </summary>
		/// <param name="xPath"></param>
		/// <returns></returns>
		private static string ExtractID(string xPath)
		{
			if(!string.IsNullOrEmpty(xPath))
			{
				// A first replacement normalises one separator to the other, so both prefix forms
				// are cut at the same place.
				xPath = xPath.Replace((string)LookupStrings.ReadString418x2(), (string)LookupStrings.ReadString572x2());
                // Search for Prefix
				int indexPrefixStart = xPath.IndexOf((string)LookupStrings.ReadString572x2());

                if (indexPrefixStart != -1)
                {
                    return xPath.Substring(indexPrefixStart + ((string)LookupStrings.ReadString572x2()).Length);
                }
			}
			return xPath;
		}

		/// <summary>
		/// Get the navigators of an element, its tail (metadata) and its table element
		/// </summary>
		/// <param name="id">ID of the element</param>
		/// <param name="navID">Element two levels above the tail</param>
		/// <param name="navID_tail">Tail of the element</param>
		/// <param name="navID_orig">Element found by its id</param>
		private void GetXPathNavigators(string id, ref XPathNavigator navID, ref XPathNavigator navID_tail, ref XPathNavigator navID_orig)
		{
			navID_tail = null;
			navID = null;
			navID_orig = IPDD.GetNavIDRecursive(this.GetXPathNavigator, id);		
			if(navID_orig == null) return;
			
			// The tail is searched first among the element itself and then among its ancestors, so
			// an element without its own tail uses the nearest ancestor's tail.
			navID_tail = IPDD.GetNavRecursive(navID_orig.Clone(), new string[] {(string)LookupStrings.ReadString380x14(), (string)LookupStrings.ReadString340x16()});
			if(navID_tail == null)	return;			
			
			// The result is the element two levels above the tail; this relies on the tail always
			// sitting at that depth.
			navID = navID_tail.Clone();
			navID.MoveToParent();
			navID.MoveToParent();
		}
		#endregion XML transformation
		#region GetNav for "ID-Vergleich"

		private void GetXPathNavigators(string id, ref XPathNavigator navID, ref XPathNavigator navID_tail)
		{
			XPathNavigator dummyNav = null;
			GetXPathNavigators(id, ref navID, ref navID_tail, ref dummyNav);
		}
		public void GetXPathNavigators(string id, ref XPathNavigator navID)
		{
			XPathNavigator navID_tail = null;
			XPathNavigator navID_org = null;
			GetXPathNavigators(id, ref navID, ref navID_tail, ref navID_org);
		}
		/// <summary>
		/// Find a child node recursive with id
		/// </summary>
		/// <param name="nav"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public static XPathNavigator GetNavIDRecursive(XPathNavigator nav, string id)
		{
			XPathNavigator navID = null;
			GetNavIDRecursive(nav, id, ref navID);
			return navID;
		}

		/// <summary>
		/// Seach for node recursive by its id
		/// </summary>
		/// <param name="nav"></param>
		/// <param name="id"></param>
		/// <param name="navClone"></param>
		private static void GetNavIDRecursive(XPathNavigator nav, string id, ref XPathNavigator navClone)
		{			
			// The search is depth-first and does not stop at a match, so with duplicate IDs the
			// last match in document order is kept.
			if (nav.NodeType == XPathNodeType.Element && nav.GetAttribute((string)LookupStrings.ReadString70x4(), string.Empty) == id)
			{
				navClone = nav.Clone();				
				return;
			}
			if(nav.MoveToFirstChild())
			{
				do
				{
					GetNavIDRecursive(nav, id, ref navClone);
				}
				while(nav.MoveToNext());	
				// After visiting the children the navigator is moved back up, so the caller's
				// position stays as it was.
				nav.MoveToParent();
			}
		}

		/// <summary>
		/// Seach for node recursive by its path
		/// </summary>
		/// <param name="nav"></param>
		/// <param name="path"></param>
		/// <returns></returns>
		private static XPathNavigator GetNavRecursive(XPathNavigator nav, string[] path)
		{
			XPathNavigator navClone = null;
			GetNavRecursive(nav, path, ref navClone);
			return navClone;
		}

		/// <summary>
		/// Seach for node recursive by its path in the node and its ancestors
		/// </summary>
		/// <param name="nav"></param>
		/// <param name="path"></param>
		/// <param name="navClone"></param>
		private static void GetNavRecursive(XPathNavigator nav, string[] path, ref XPathNavigator navClone)
		{			
			navClone = GetNav(nav, path);
			// This climbs toward the root until the path is found or there is no parent left.
			if(navClone == null && nav.MoveToParent())
			{
				GetNavRecursive(nav, path, ref navClone);				
			}
		}

		/// <summary>
		/// Get nodes by path
		/// </summary>
		/// <param name="nav">Node</param>
		/// <param name="path">Path to search for</param>
		/// <returns>XPathNavigation</returns>
		private static XPathNavigator GetNav(XPathNavigator nav, string[] path)
		{
			XPathNodeIterator nodes = nav.SelectChildren(XPathNodeType.Element);
			foreach(string name in path)
			{
				while(nodes.MoveNext())
				{
					// The path is matched one level at a time; the first child with the expected
					// name is followed, and its siblings are not searched.
					if(nodes.Current != null && nodes.Current.Name == name)	
					{
						// Only the last element of the path is returned, otherwise continue with its children
						if(nodes.Current.Name != path[path.Length-1])
						{
							break;
						}
						return nodes.Current;						
					}
				}
				// If no child matched, the path is not found here.
				if(nodes.Current == null || nodes.Current.Name != name)
					return null;
				nodes = nodes.Current.SelectChildren(XPathNodeType.Element);
			}
			return null;
		}

		#endregion GetNav

		#region GetToolTipHTML
		/// <summary>
		/// Splits the ids into a list and removes a leading '#'
		/// </summary>
		/// <param name="id">IDs seperated by '&amp;'</param>
		/// <returns></returns>
		private static List<string> SplitElements(string id)
		{
			List<string> elements = new List<string>();
			if (string.IsNullOrEmpty(id))
			{
				return elements;
			}

			// Both markers are removed from the whole string before splitting, not only at the
			// ends.
			string text = id.Replace((string)LookupStrings.ReadString14x2(), string.Empty);
			text = text.Replace((string)LookupStrings.ReadString1620x2(), string.Empty);
			if (string.IsNullOrEmpty(text))
			{
				return elements;
			}

			elements.AddRange(text.Split('&'));
			for (int i = 0; i < elements.Count; i++)
			{
				if (!string.IsNullOrEmpty(elements[i]))
				{
					if (elements[i][0] == '#')
					{
						elements[i] = elements[i].Remove(0, 1);
					}
				}
				else
				{
					// Empty parts, for example from "a&&b", are removed, and the index is moved
					// back so the next element is not skipped.
					elements.RemoveAt(i);
					i--;
				}
			}
			return elements;
		}

		/// <summary>
		/// Combines the children of the tooltip elements into one document
		/// </summary>
		/// <param name="elementsList"></param>
		/// <returns></returns>
		private static XPathNavigator GetFinalToolTipXML(List<XPathNavigator> elementsList)
		{
			MemoryStream mstream = null;
			try 
			{
				mstream = new MemoryStream();

				XmlTextWriter writer = new XmlTextWriter(mstream, Encoding.Default);
				try 
				{
					mstream = null;
					writer.WriteStartDocument();
					writer.WriteStartElement((string)LookupStrings.ReadString0x14());

					foreach(XPathNavigator nav in elementsList)
					{
						// Each entry is a wrapper document: the first move reaches its root
						// element and the second its first child, so only the children of the root
						// are copied.
						if(nav.MoveToFirstChild() && nav.MoveToFirstChild())
						{
							do
							{
								writer.WriteNode(nav, true);
							}
							while(nav.MoveToNext());
						}
					}

					writer.WriteEndElement();
					writer.WriteEndDocument();
					writer.Flush();

					MemoryStream ms = new MemoryStream(((MemoryStream)writer.BaseStream).ToArray());
					try
					{
						XPathDocument doc = new XPathDocument(ms);
						return doc.CreateNavigator();
					}
					finally
					{
						if(ms != null) ms.Dispose();
					}
				}
				finally
				{
					if(writer != null)
						writer.Dispose();
				}
			}
			finally
			{
				if(mstream != null) mstream.Dispose();
			}
		}

		/// <summary>
        /// Gets the tooltip for a linked element
        /// </summary>
		/// <param name="id">IDs seperated by '&amp;'</param>
        /// <returns></returns>
		public string GetToolTipHTML(string id)
		{
			string text = string.Empty;

			List<string> idList = IPDD.SplitElements(id);
			// The IDs are reversed, so the last ID in the string is treated first and becomes
			// idList[0].
			idList.Reverse();

			List<XPathNavigator> elementList = new List<XPathNavigator>();
			string[] scriptParameters = null;

			if (idList.Count == 1)
			{
				string possibleSpecialId = IPDD.ExtractID(idList[0]);
				
				if(!string.IsNullOrEmpty(possibleSpecialId))
				{
					if(possibleSpecialId == (string)LookupStrings.ReadString362x10() || possibleSpecialId == (string)LookupStrings.ReadString278x10()
					|| possibleSpecialId == (string)LookupStrings.ReadString210x10() || possibleSpecialId == (string)LookupStrings.ReadString154x10())
					{
						string tableXPath = possibleSpecialId;
						// Set the first id to the chapter which is the xsl table index
						idList[0] = (string)LookupStrings.ReadString132x6();
					    
                        if (!string.IsNullOrEmpty(tableXPath))
						{
							scriptParameters = new string[]{(string)LookupStrings.ReadString110x20(), tableXPath};
						}
					}				
				}
			}

			// Suche den Inhalt des XPath in der eigentlichen PDD
			for (int i = 0; i < idList.Count; i++)
			{
				string current_id = IPDD.ExtractID(idList[i]);
				XPathNavigator id_nav = IPDD.GetNavIDRecursive(this.GetXPathNavigator, current_id);
				if (id_nav != null)
				{
					// An item is shown inside its group, with the sibling items of the same kind
					// left out.
					if(id_nav.Name == (string)LookupStrings.ReadString40x16())
						id_nav = ChangeItemSignToItemSignGroup(id_nav);
					
					elementList.Add(GetToolTipXML(id_nav, current_id));
				}
			}
            
			XPathNavigator nav = IPDD.GetFinalToolTipXML(elementList);                
			
			text += GetDocumentText(nav, (string)LookupStrings.ReadString1574x14(), scriptParameters);

            // When the ID string gave no elements, no element is searched and nav becomes null.
            this.GetXPathNavigators(idList.Count > 0 ? GetIDClear(idList[0]) : null, ref nav);
            if (nav != null)
            {
                XPathNavigator parentNav = IPDD.GetNavRecursive(nav.Clone(), 
                    new string[] { (string)LookupStrings.ReadString380x14(), (string)LookupStrings.ReadString1476x24() });
                if (parentNav != null)
                {
                    // The placeholder is filled with the inner XML of the nearest element found at
                    // that path, starting at the element and searching upward.
                    text = text.Replace((string)LookupStrings.ReadString1424x22(), parentNav.InnerXml);
                }
            }

			// Replace the last closing marker if it comes after the last opening marker
			int firstIndex = text.LastIndexOf((string)LookupStrings.ReadString178x2());	
			int secondIndex = text.LastIndexOf((string)LookupStrings.ReadString416x2());
			// If the last closing marker comes after the last opening marker, that one-character
			// marker is replaced by an opening marker.
			if(firstIndex < secondIndex)
				text = text.Substring(0, secondIndex) + (string)LookupStrings.ReadString178x2() + text.Substring(secondIndex + 1, text.Length - (secondIndex + 1));
			return text;			
		}

		/// <summary>
        /// Removes markers and everything up to the first '#' from the id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
		private string GetIDClear(string id)
		{
			id = id.Replace((string)LookupStrings.ReadString394x22(), string.Empty).Replace((string)LookupStrings.ReadString420x10(), string.Empty);
			int index = id.IndexOf('#');
			if(index <= -1)
			{
				return id;
			}
			return id.Remove(0, index + 1);
		}

		/// <summary>
		/// Copies the surrounding element of an item, leaving out the other items of the same kind
		/// </summary>
		/// <param name="originalItemEntry"></param>
		/// <returns></returns>
		private XPathNavigator ChangeItemSignToItemSignGroup(XPathNavigator originalItemEntry)
		{
			XPathNavigator nav = originalItemEntry.Clone();
			// The copy starts two levels above the item, on the group that holds its sibling
			// items.
			nav.MoveToParent();
			nav.MoveToParent();			

			// Get document into the Memory
			MemoryStream mstream = null;
			try 
			{
				mstream = new MemoryStream();

				XmlTextWriter writer = new XmlTextWriter(mstream, Encoding.Default);
				try 
				{
					mstream = null;
					writer.WriteStartDocument();
                    // Copy element to change
					CopyNodesRecursive(writer, nav, originalItemEntry, (string)LookupStrings.ReadString40x16());
					writer.WriteEndDocument();
					writer.Flush();

					MemoryStream ms = new MemoryStream(((MemoryStream)writer.BaseStream).ToArray());
					try
					{
						XPathDocument doc = new XPathDocument(ms);
						return doc.CreateNavigator();
					}
					finally
					{
						if(ms != null) ms.Dispose();
					}
				}
				finally
				{
					if(writer != null)
						writer.Dispose();
				}
			}
			finally
			{
				if(mstream != null) mstream.Dispose();
			}
		}

		/// <summary>
        /// Copy XMLNode recursivly, elements named orgName are only copied if they are the changePointerNav
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="orgNav"></param>
        /// <param name="changePointerNav"></param>
        /// <param name="orgName"></param>
		public static void CopyNodesRecursive(XmlTextWriter writer, XPathNavigator orgNav, XPathNavigator changePointerNav, string orgName)
		{
			bool changed = false;

            switch(orgNav.NodeType)
            {
				case XPathNodeType.Element:
				// Elements with the item name are copied only when their markup equals the chosen
				// item; all other elements are always copied.
				if(orgNav.Name != orgName ||
					(orgNav.Name == orgName && orgNav.OuterXml == changePointerNav.OuterXml))
				{
					writer.WriteStartElement(orgNav.Name);
					changed = true;
					
					if(orgNav.MoveToFirstAttribute())
					{
										
						do
						{
							writer.WriteAttributeString(orgNav.Name, orgNav.Value);							
						} while(orgNav.MoveToNextAttribute());		
						orgNav.MoveToParent();
					}						
				}
				break;
				// Only elements and text are written; comments and processing instructions are
				// left out.
				case XPathNodeType.Text:                           
					writer.WriteString(orgNav.Value);					
				break;
			}
			if(changed)
			{
				if(orgNav.MoveToFirstChild())
				{
					do
					{
						CopyNodesRecursive(writer, orgNav, changePointerNav, orgName);
					}
					while(orgNav.MoveToNext());

					orgNav.MoveToParent();

					// After MoveToParent the navigator is on the copied element again, so its end
					// tag is written here.
					if(orgNav.NodeType == XPathNodeType.Element)
						writer.WriteEndElement();
				}
				else
				{
					switch(orgNav.NodeType)
					{
						case XPathNodeType.Element:				
							writer.WriteEndElement();
							break;
					}
				}
			}
        }
		#endregion GetToolTipHTML
		#region JavaScript/PDD-Tree interface
		#region GetPDDHTML

		/// <summary>
        /// Gets a specified HTML part
        /// </summary>
        /// <param name="id">id der gewünschetn Sprungmarke</param>
        /// <returns></returns>
		public string GetPDDHTML(string id)
		{
			List<string> idList = IPDD.SplitElements(id);
			idList.Reverse();
			return GetPDDHTML(idList);
		}

		/// <summary>
		/// Gets the HTML page containing the elements of the given ids
		/// </summary>
		/// <param name="idList"></param>
		/// <returns></returns>
		public string GetPDDHTML(List<string> idList)
		{
			List<XPathNavigator> elementList = new List<XPathNavigator>();
			string text = string.Empty;
			XPathNavigator nav = null;
            
			for(int i=0; i<idList.Count; i++)
			{			
				string elementID = ExtractID(idList[i]);
				GetXPathNavigators(elementID, ref nav);
				if(nav != null)
				{
					// The element is cut down to the chosen item before the group handling, so the
					// other items at every level are left out.
					nav = LeaveItems(nav, elementID);
					if(nav.Name == (string)LookupStrings.ReadString40x16())
					{
						nav = ChangeItemSignToItemSignGroup(nav);
					}
					elementList.Add(GetToolTipXML(nav, elementID));
				}
			}
            			
			// Combine duplicates, one is enough
			List<XmlNode> clearXmlNodeList = ConvertXPathNavigatorToXmlNode(elementList);
			// Combining comes before deletion; the deletion step compares neighbouring entries
			// after combining has merged parts of them.
			clearXmlNodeList = CombinDublicationNodes(clearXmlNodeList);
			clearXmlNodeList = DeleteDublicationNodes(clearXmlNodeList);
			elementList = ConvertXmlNodeToXPathNavigator(clearXmlNodeList);

			XPathNavigator finalNav = GetFinalPDDXML(elementList);
			text += GetDocumentText(finalNav, (string)LookupStrings.ReadString1574x14(), null);
			
            // Replace the last closing marker if it comes after the last opening marker
			int firstIndex = text.LastIndexOf((string)LookupStrings.ReadString178x2());
			int secondIndex = text.LastIndexOf((string)LookupStrings.ReadString416x2());
			if(firstIndex < secondIndex)
			{
				text = text.Substring(0, secondIndex) + (string)LookupStrings.ReadString178x2() + text.Substring(secondIndex + 1, text.Length - (secondIndex + 1));
			}
			
			return text;
		}

		/// <summary>
		/// Generate a xml document with the children of all elements
		/// </summary>
		/// <param name="elementsList"></param>
		/// <returns></returns>
		private static XPathNavigator GetFinalPDDXML(List<XPathNavigator> elementsList)
		{								
			// property of the Output File	
			XmlDocument tempDoc = new XmlDocument();	
			// A single root element holds the children of all entries, since the transform expects
			// one document.
			tempDoc.AppendChild(tempDoc.CreateNode(XmlNodeType.Element, (string)LookupStrings.ReadString0x14(), string.Empty));
			XmlNode root = tempDoc.DocumentElement;

			foreach(XPathNavigator nav in elementsList)
			{
				if(nav.MoveToFirstChild())
				{
					do
					{
						XmlDocument doc = new XmlDocument();
						doc.LoadXml(nav.OuterXml);
						XmlNode node = doc.DocumentElement;
						root.AppendChild(tempDoc.ImportNode(node, true));
					}while(nav.MoveToNext());
				}
			}
			return root.CreateNavigator();
		}
		#endregion GetPDDHTML
		#region Combination and Deletion of nodes

		/// <summary>
		/// Leaves only the selected item in every level above it
		/// </summary>
		/// <param name="nav"></param>
		/// <param name="id">Link to a specifical Element in the IPDD</param>
		/// <returns></returns>
		private XPathNavigator LeaveItems(XPathNavigator nav, string id)
		{
			// Load XML file in IPDD
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(nav.OuterXml);

			XmlNode docElement = doc.DocumentElement;
			XmlNode item = docElement;
			// The item is first searched with one XPath form and then with a second one; if
			// neither matches, the element is returned unchanged.
			XmlNode selectedItemListNode = docElement.SelectSingleNode((string)LookupStrings.ReadString234x44() + id + (string)LookupStrings.ReadString80x4());
            
			if(selectedItemListNode == null)
				selectedItemListNode = docElement.SelectSingleNode((string)LookupStrings.ReadString16x62() + id + (string)LookupStrings.ReadString80x4());
			if(selectedItemListNode != null)
			{
				XmlNode selectedItemNode = selectedItemListNode.Clone();
				XmlNode parentNode = selectedItemListNode.ParentNode;

				// Go through all levels up to the document
				while(parentNode.NodeType != XmlNodeType.Document)
				{
					item = parentNode.Clone();					
					XmlNode iPDDItem = item.FirstChild;
					do
					{
						bool erase = true;

						if(selectedItemNode.Name == iPDDItem.Name)
						{	
							XmlNode orgSelectedNode = selectedItemNode.Attributes.GetNamedItem((string)LookupStrings.ReadString70x4());		
							XmlNode changeSelectedNode = iPDDItem.Attributes.GetNamedItem((string)LookupStrings.ReadString70x4());
							XmlNodeList items = item.SelectNodes((string)LookupStrings.ReadString1462x14() + selectedItemNode.Name);
													
							// The chosen copy is inserted where the sibling has the same ID, or
							// where it is the only child with that name.
							if((orgSelectedNode != null && changeSelectedNode != null && orgSelectedNode.Value == changeSelectedNode.Value)
								||items.Count == 1)
							{
								item.InsertBefore(selectedItemNode, iPDDItem);
							}							
							XmlNode nodeClone = iPDDItem.NextSibling;
							erase = false;
							item.RemoveChild(iPDDItem);
							iPDDItem = nodeClone;
						}
						if(erase) iPDDItem = iPDDItem.NextSibling;
					} while (iPDDItem != null);
					
					// The reduced level becomes the item used at the next level up, so the cuts
					// from lower levels are kept.
					selectedItemNode = item;
					
					selectedItemListNode = parentNode;
					parentNode = selectedItemListNode.ParentNode;
				}
			}

			return item.CreateNavigator();
		}

		/// <summary>
		/// Combines nodes of the list, for not showing doublicates
		/// </summary>
		/// <param name="xmlNodes"></param>
		/// <returns></returns>
		private List<XmlNode> CombinDublicationNodes(List<XmlNode> xmlNodes)
		{
			for(int i = 0; i < xmlNodes.Count - 1; i++)
			{
				XmlNode firstNode = xmlNodes[i];
				for(int j = i + 1; j < xmlNodes.Count; j++)
				{
					XmlNode secondNode = xmlNodes[j];
					bool completeCombination = false;
					CombinXmlNodes(firstNode, secondNode, ref completeCombination);
					if(completeCombination)
					{
						// The merged node is dropped from the list and j is moved back so the next
						// node is not skipped.
						xmlNodes.Remove(secondNode);
						j--;
					}
				}
			}
			return xmlNodes;
		}

		/// <summary>
		/// Combins some element to one, for not showing doublicates
		/// </summary>
		/// <param name="firstNode"></param>
		/// <param name="secondNode"></param>
		/// <param name="completeCombination"></param>
		private void CombinXmlNodes(XmlNode firstNode, XmlNode secondNode, ref bool completeCombination)
		{						
			if(firstNode == null || secondNode == null)
				return;

			if(firstNode.Name == secondNode.Name && firstNode.Value == secondNode.Value && 
				this.CompareAtributes(firstNode, secondNode))
			{
				// Attributes OK - need to examine its childnodes
				for(int i=0; i<firstNode.ChildNodes.Count; i++)
				{					
					// Children are compared by position; a missing child on the second side is
					// null and stops that branch.
					CombinXmlNodes(firstNode.ChildNodes.Item(i), secondNode.ChildNodes.Item(i), ref completeCombination);
					if(completeCombination)
					{
						return;
					}
				}
				return;
			}			
			
			// Different nodes of a combinable name are combined
			if(IsTrueNameCombin(firstNode.Name))
			{
				// Differing nodes of a combinable name are merged by appending the second one next
				// to the first inside the first tree.
				firstNode.ParentNode.AppendChild(firstNode.OwnerDocument.ImportNode(secondNode, true));
				completeCombination = true;
			}
		}

		/// <summary>
		/// Is this true for combination?
		/// </summary>
		/// <param name="name">Tag-Name</param>		
		/// <returns></returns>
		private bool IsTrueNameCombin(string name)
		{
			foreach(string trueName in new string[] {(string)LookupStrings.ReadString40x8(), (string)LookupStrings.ReadString40x26()})
			{
				if(name == trueName)
					return true;
			}
			return false;
		}
        
		/// <summary>
		/// Deletes duplicated nodes from the xmlnodelist
		/// </summary>
		/// <param name="xmlNodes"></param>
		/// <returns></returns>
		private List<XmlNode> DeleteDublicationNodes(List<XmlNode> xmlNodes)
		{
			bool erase = false;
			// Each entry is compared with the one after it, going backwards, so the later
			// duplicate is the one removed.
			for(int i = xmlNodes.Count-2; i >= 0; i--)
			{
				DeleteXmlNodes(xmlNodes[i], xmlNodes[i + 1], ref erase);
			}
			return xmlNodes;
		}

		/// <summary>
		/// Removes doublications, if the one of both XmlNodes is a "changeable" dublication
		/// </summary>
		/// <param name="firstNode"></param>
		/// <param name="secondNode"></param>
		/// <param name="erase"></param>
		private void DeleteXmlNodes(XmlNode firstNode, XmlNode secondNode, ref bool erase)
		{
			erase = false; // for normal behaviour
			if(firstNode != null && secondNode != null)
			{
				if(firstNode.Name == secondNode.Name && this.IsTrueNameDelete(firstNode.Name) && firstNode.InnerText == secondNode.InnerText
					&& this.CompareAtributes(firstNode, secondNode))
				{
					// Attributes and Name OK - delete the second node
					secondNode.ParentNode.RemoveChild(secondNode);
					erase = true;
				}				
				else
				{
					int j = 0;					
					// Look throug the listed nodes before going any further.
					for(int i=0; i<firstNode.ChildNodes.Count; i++)
					{
						// j only advances when nothing was removed, because a removal shifts the
						// later children of the second node down by one.
						this.DeleteXmlNodes(firstNode.ChildNodes.Item(i), secondNode.ChildNodes.Item(j), ref erase);
						if(!erase) j+=1; // Kein Node gelöscht, mit dem nächsten Node weiter
					}
				}
			}
		}

		/// <summary>
		/// Is this true for deletion?
		/// </summary>
		/// <param name="name">Tag-Name</param>		
		/// <returns></returns>
		private bool IsTrueNameDelete(string name)
		{
			foreach(string trueName in new string[] {(string)LookupStrings.ReadString134x4(), (string)LookupStrings.ReadString376x4(), (string)LookupStrings.ReadString372x4(), (string)LookupStrings.ReadString356x4()})
			{
				if(name == trueName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Are two attributes of two elements identical. 
		/// </summary>
		/// <param name="first"></param>
		/// <param name="second"></param>
		/// <returns></returns>
		private bool CompareAtributes(XmlNode first, XmlNode second)
		{
			// Check if both have NO attributes
			if(first.Attributes == null && second.Attributes == null)
				return true;

			// Do both have the same attribut count?
			if(first.Attributes != null && second.Attributes != null && first.Attributes.Count != second.Attributes.Count)
				return false;

			// So compare the order of the nodes and the values
			for(int i=0; i<first.Attributes.Count; i++)						
			{
				// Are names OR values of the attributes the NOT same?
				if(first.Attributes.Item(i).Name != second.Attributes.Item(i).Name 
					|| first.Attributes.Item(i).Value != second.Attributes.Item(i).Value)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Converts a List of XPathNavigators to a List of XmlNodes
		/// </summary>
		/// <param name="navigators"></param>
		/// <returns></returns>
		private List<XmlNode> ConvertXPathNavigatorToXmlNode(List<XPathNavigator> navigators)
		{
			List<XmlNode> xmlDocs = new List<XmlNode>();
			foreach(XPathNavigator nav in navigators)
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(nav.OuterXml);
				xmlDocs.Add(doc.DocumentElement);
			}
			return xmlDocs;
		}

		/// <summary>
		/// Converts a List of XmlNodes to a List of XPathNavigators
		/// </summary>
		/// <param name="nodes"></param>
		/// <returns></returns>
		private List<XPathNavigator> ConvertXmlNodeToXPathNavigator(List<XmlNode> nodes)
		{
			List<XPathNavigator> navigators = new List<XPathNavigator>();
			foreach(XmlNode node in nodes)
			{
				navigators.Add(node.CreateNavigator());
			}
			return navigators;
		}

		/// <summary>
		/// Gets the tooltip for a linked element
		/// </summary>
		/// <param name="nav">Current node to work with</param>
		/// <param name="id">Link to a specifical Element in the IPDD</param>
		/// <returns></returns>
		private XPathNavigator GetToolTipXML(XPathNavigator nav, string id)
		{		
			System.IO.MemoryStream mstream = null;
			try 
			{
				mstream = new MemoryStream();

				XmlTextWriter writer = new XmlTextWriter(mstream, Encoding.Default);
				try 
				{
					mstream = null;
					writer.WriteStartDocument();
					writer.WriteStartElement((string)LookupStrings.ReadString0x14());
					writer.WriteNode(nav, true);
					
					// Additions for this id are included
					foreach(XPathNavigator addition in m_IPDDAdditions.GetAdditions(id))
					{
						writer.WriteStartElement((string)LookupStrings.ReadString12x2());
						
						writer.WriteNode(addition, true);
						
						writer.WriteEndElement();
					}

					writer.WriteEndElement();
					writer.WriteEndDocument();

					writer.Flush();

					MemoryStream ms = new MemoryStream(((MemoryStream)writer.BaseStream).ToArray());
					try
					{
						XPathDocument doc = new XPathDocument(ms);
						return doc.CreateNavigator();
					}
					finally
					{
						if(ms != null) ms.Dispose();
					}
				}
				finally
				{
					if(writer != null)
						writer.Dispose();
				}
			}
			finally
			{
				if(mstream != null) mstream.Dispose();
			}
		}
		#endregion Combination and Deletion of nodes
		#endregion JavaScript/PDD-Tree interface
		#region Web specific functionalities
		/// <summary>
        /// Gibt alle Kapitel des aktuelle vollständig geladenen PDDs zurück
        /// </summary>
        /// <returns></returns>
		public string GetAllChapters()
		{
			string text = string.Empty;

			// Gets all chapters
			string[] allChaptersRoot = this.GetDocumentText(this.GetXPathNavigator, 
				(string)LookupStrings.ReadString288x52(), null).Split('/');

			// Get chapter by chapter
			for (int xsltChapterIndex=0; xsltChapterIndex < allChaptersRoot.Length; xsltChapterIndex++)
				text += this.GetHtmlPDD(allChaptersRoot[xsltChapterIndex]);
            
			return text;		
		}
		#endregion
    }
}
