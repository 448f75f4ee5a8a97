/*
 * Reads and edits single text elements in XML files on disk, and builds loose nodes for one shared
 * in-memory document. Lookups stream the file through an XmlReader from OpenXMLFile and take the
 * first element whose name matches anywhere in the file. Update, delete and append first run that
 * lookup to decide whether to write, then load the whole file into an XmlDocument, change a direct
 * child of the root element and save the file back. Update and Add write each newline as a literal
 * backslash-n-backslash-r marker, which GetRawContentFromXMLFile turns back into a newline.
 * WriteLogFileEntry strips a tag down to a usable element name and passes it to
 * AddElementInXMLFile.
 */
using System;
using System.IO;
using System.Xml;
namespace XML_Helper
{
    public static class XML_Helper_Functions
    {
        //----------------------------------------------------------------------------------------
        public static bool OpenXMLFile(string param_str_FileName, out XmlReader XML_File, bool in_b_CheckXMLExtension)
        {
            // XML_File stays null whenever false is returned; Fragment conformance accepts several
            // top-level elements or text, and whitespace-only nodes are skipped while comments are
            // kept.
            XML_File = null;
            XmlReaderSettings XML_FileSettings = new XmlReaderSettings();
            XML_FileSettings.ConformanceLevel = ConformanceLevel.Fragment;
            XML_FileSettings.IgnoreWhitespace = true;
            XML_FileSettings.IgnoreComments = false;
            try
            {
                // Contains is case-sensitive and matches anywhere in the name, so "log.xml.bak" is
                // left alone while "Data.Xml" becomes "Data.Xml.xml".
                if ((in_b_CheckXMLExtension) && (!param_str_FileName.Contains(".XML")) && (!param_str_FileName.Contains(".xml")))
                {
                    param_str_FileName += ".xml";
                }
                // Create opens the file at once, so a missing file or bad path throws here and is
                // caught below; on true the caller owns the reader and must close it.
                XML_File = XmlReader.Create(param_str_FileName, XML_FileSettings);
                return true;
            }
            catch
            {
                return false;
            }
        }
        //----------------------------------------------------------------------------------------
        public static bool OpenXMLFile(string param_str_FileName, out XmlReader XML_File)
        {
            // Uses the same settings with the extension check turned on.
            return OpenXMLFile(param_str_FileName, out XML_File, true);
        }
        //----------------------------------------------------------------------------------------
        public static bool SaveXML(string param_str_FileName, XmlDocument param_xdoc_Document)
        {
            // Exceptions from Save reach the caller; true is the only value returned.
            param_xdoc_Document.Save(param_str_FileName);
            return true;
        }
        //----------------------------------------------------------------------------------------
        public static bool GetLabelFromXMLFile(string param_str_FileName, string param_str_Tag, string param_str_Language, out string param_str_Content)
        {
            param_str_Content = "";
            XmlReader XML_File;
            // An empty tag returns false without opening the file.
            if (param_str_Tag != "")
            {
                if (OpenXMLFile(param_str_FileName, out XML_File) == true)
                {
                    try
                    {
                        XML_File.MoveToContent();
                        if (XML_File.ReadToFollowing("ProgramCaptions"))
                        {
                            // Each call searches the rest of the whole document, not only inside
                            // ProgramCaptions, and the first caption that matches wins.
                            while (XML_File.ReadToFollowing("ProgramCaption"))
                            {
                                // The language is the name of a child element, and
                                // ReadToDescendant runs only after the Name attribute matches; a
                                // matching caption without that child does not stop the loop.
                                if (((XML_File.HasAttributes) && (XML_File.GetAttribute("Name") == param_str_Tag)) && (XML_File.ReadToDescendant(param_str_Language)))
                                {
                                    // Tabs are removed but newlines are kept, unlike the raw
                                    // reader below.
                                    param_str_Content = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    XML_File.Close();
                                    return true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Reached when nothing matched or reading threw, since exceptions are
                    // swallowed and give false.
                    XML_File.Close();
                }
            }
            return false;
        }
        //----------------------------------------------------------------------------------------
        public static bool GetRawContentFromXMLFile(string param_str_FileName, string param_str_Tag, out string param_str_Content)
        {
            param_str_Content = "";
            XmlReader XML_File;
            if (param_str_Tag != "")
            {
                if (OpenXMLFile(param_str_FileName, out XML_File) == true)
                {
                    try
                    {
                        // Finds the first element with this name at any depth, the root element
                        // included.
                        if ((XML_File.Read() == true) && (XML_File.ReadToFollowing(param_str_Tag)))
                        {
                            // An empty element such as <Tag/> gives false and "", the same as a
                            // missing one.
                            if (!XML_File.IsEmptyElement)
                            {
                                XML_File.ReadStartElement(param_str_Tag);
                                // Joins the text, CDATA and whitespace up to the first child
                                // element or end tag, skipping comments, so text that comes after
                                // a child element is not returned.
                                string ResultText = XML_File.ReadContentAsString();
                                ResultText = ResultText.Replace("\t", "");
                                ResultText = ResultText.Replace("\n", "");
                                ResultText = ResultText.Replace("\r", "");
                                // The verbatim string is the four characters backslash, n,
                                // backslash, r; stored text a\n\r + newline + b loses its real
                                // newline above and becomes "a" newline "b" here.
                                ResultText = ResultText.Replace(@"\n\r", "\n");
                                param_str_Content = ResultText;
                                XML_File.Close();
                                return true;
                            }
                        }
                    }
                    finally
                    {
                        // Closes the reader on every path, including after the early return;
                        // exceptions from reading are not caught here and reach the caller.
                        XML_File.Close();
                    }
                }
            }
            return false;
        }
        //----------------------------------------------------------------------------------------
        public static bool UpdateElementInXMLFile(string param_str_FileName, string param_str_Tag, string param_str_Content)
        {
            XmlDocument XML_File = new XmlDocument();
            XML_File.XmlResolver = null;
            XmlNode XML_NewNode;
            XmlNode XML_RootNode;
            string OldContent;
            // OldContent is "" when the tag is missing, so passing "" for a missing tag writes
            // nothing and returns false.
            GetRawContentFromXMLFile(param_str_FileName, param_str_Tag, out OldContent);
            if (OldContent != param_str_Content)
            {
                XML_NewNode = XML_File.CreateElement(param_str_Tag);
                // "a" newline "b" is stored as a\n\r + newline + b, the form
                // GetRawContentFromXMLFile decodes back to the input.
                XML_NewNode.InnerText = param_str_Content.Replace("\n", "\\n\\r\n");
                XML_File.Load(param_str_FileName);
                XML_RootNode = XML_File.DocumentElement;
                try
                {
                    // The tag is used as an XPath relative to the root, so only a direct child
                    // matches; when none does, ReplaceChild gets null and throws, and the catch
                    // appends the element instead.
                    XML_RootNode.ReplaceChild(XML_NewNode, XML_RootNode.SelectSingleNode(param_str_Tag));
                }
                catch
                {
                    XML_RootNode.AppendChild(XML_NewNode);
                }
                // The whole document is rewritten, not just the changed element.
                XML_File.Save(param_str_FileName);
                return true;
            }
            return false;
        }
        //----------------------------------------------------------------------------------------
        public static bool AppendElementInXMLFile(string param_str_FileName, string param_str_Tag, string param_str_Content)
        {
            XmlDocument XML_File = new XmlDocument();
            XML_File.XmlResolver = null;
            XmlNode XML_NewNode;
            XmlNode XML_RootNode;
            string OldContent;
            // Appends only when the lookup fails: a missing tag, an empty element (which then gets
            // a second element of the same name) or a file that cannot be opened, in which case
            // Load throws.
            if (!GetRawContentFromXMLFile(param_str_FileName, param_str_Tag, out OldContent))
            {
                XML_NewNode = XML_File.CreateElement(param_str_Tag);
                // Newlines are not encoded here, so "a" newline "b" reads back through
                // GetRawContentFromXMLFile as "ab".
                XML_NewNode.InnerText = param_str_Content ;
                XML_File.Load(param_str_FileName);
                XML_RootNode = XML_File.DocumentElement;
                XML_RootNode.AppendChild(XML_NewNode);
                XML_File.Save(param_str_FileName);
                return true;
            }
            return false;
        }
        //----------------------------------------------------------------------------------------
        public static bool AddElementInXMLFile(string param_str_FileName, string param_str_Tag, string param_str_Content)
        {
            // Only existence is checked; an element is appended even if one with the same tag
            // already exists.
            if (File.Exists(param_str_FileName))
            {
                XmlDocument XML_File = new XmlDocument();
                XML_File.XmlResolver = null;
                XmlNode XML_NewNode = XML_File.CreateElement(param_str_Tag);
                // Same newline encoding as UpdateElementInXMLFile.
                XML_NewNode.InnerText = param_str_Content.Replace("\n", "\\n\\r\n");
                XML_File.Load(param_str_FileName);
                XML_File.DocumentElement.AppendChild(XML_NewNode);
                XML_File.Save(param_str_FileName);
                return true;
            }
            return false;
        }
        //----------------------------------------------------------------------------------------
        public static bool DeleteElementInXMLFile(string param_str_FileName, string param_str_Tag)
        {
            XmlDocument XML_File = new XmlDocument();
            XML_File.XmlResolver = null;
            XmlNode XML_OldNode;
            string OldContent;
            // Goes on only if a non-empty element with this name exists somewhere in the file.
            if (GetRawContentFromXMLFile(param_str_FileName, param_str_Tag, out OldContent))
            {
                XML_File.Load(param_str_FileName);
                // Only a direct child of the root is removed; a match found deeper by the lookup
                // leaves the file unsaved and returns false.
                XML_OldNode = XML_File.DocumentElement.SelectSingleNode(param_str_Tag);
                if (XML_OldNode != null)
                {
                    XML_File.DocumentElement.RemoveChild(XML_OldNode);
                    XML_File.Save(param_str_FileName);
                    return true;
                }
            }
            return false;
        }
        //----------------------------------------------------------------------------------------
        public static bool WriteLogFileEntry(string param_str_Tag, string param_str_LogFileString)
        {
            // The log sits in the current working directory, and it is never created here, so a
            // missing file gives false.
            string LogFilePath = Directory.GetCurrentDirectory().ToString() + @"\LOGFILE.XML";
            if (File.Exists(LogFilePath) == true)
            {
                string TempTag = param_str_Tag;
                // For example "Error: File (a).txt" loses dots, colon, brackets and spaces and
                // becomes "ErrorFileatxt".
                TempTag = TempTag.Replace(".", "");
                TempTag = TempTag.Replace(",", "");
                TempTag = TempTag.Replace(":", "");
                TempTag = TempTag.Replace(";", "");
                TempTag = TempTag.Replace(@"ö", "");
                TempTag = TempTag.Replace(@"ä", "");
                TempTag = TempTag.Replace(@"ü", "");
                TempTag = TempTag.Replace(@"Ö", "");
                TempTag = TempTag.Replace(@"Ä", "");
                TempTag = TempTag.Replace(@"Ü", "");
                TempTag = TempTag.Replace(@"?", "");
                TempTag = TempTag.Replace(@"/", "");
                TempTag = TempTag.Replace(@"\", "");
                TempTag = TempTag.Replace(@")", "");
                TempTag = TempTag.Replace(@"(", "");
                TempTag = TempTag.Replace(@"[", "");
                TempTag = TempTag.Replace(@"]", "");
                TempTag = TempTag.Replace(@"""", "");
                TempTag = TempTag.Replace(@" ", "");
                // Any remaining character not allowed in an element name is escaped as _xHHHH_, so
                // a leading digit in "404Error" gives "_x0034_04Error".
                TempTag = XmlConvert.EncodeLocalName(TempTag);
                return AddElementInXMLFile(LogFilePath, TempTag, param_str_LogFileString);
            }
            return false;

        }
        //----------------------------------------------------------------------------------------
        public static class TreeViewSaver
        {
            /// <summary>
            /// Shared by all three builders and created on first use; every node they return
            /// belongs to this document, and replacing the field makes later nodes belong to the
            /// new one.
            /// </summary>
            public static XmlDocument _XMLDoc;

            public static XmlAttribute GenerateXMLAttribute(string param_str_ParameterName, object param_o_Value)
            {
                if (_XMLDoc == null) _XMLDoc = new XmlDocument();
                // The parameter name is not used; the attribute is always named Type and holds the
                // value's full runtime type name.
                XmlAttribute ReturnAttribute = _XMLDoc.CreateAttribute("Type");
                ReturnAttribute.InnerText = param_o_Value.GetType().ToString();
                return ReturnAttribute;
            }
            public static XmlElement GenerateXMLElement(string param_str_ParameterName, object param_o_Value)
            {
                if (_XMLDoc == null) _XMLDoc = new XmlDocument();
                XmlElement ReturnXMLElement = _XMLDoc.CreateElement(param_str_ParameterName);
                // ("Width", 42) gives <Width Type="System.Int32">42</Width>; a null value throws
                // at ToString.
                ReturnXMLElement.InnerText = param_o_Value.ToString();
                ReturnXMLElement.Attributes.Append(GenerateXMLAttribute(param_str_ParameterName, param_o_Value));

                return ReturnXMLElement;
            }
            public static XmlNode GenerateXMLNode(string param_str_ParameterName, object param_o_Value)
            {
                if (_XMLDoc == null) _XMLDoc = new XmlDocument();
                // The value is ignored; the result is an empty element carrying only the given
                // name.
                XmlNode ReturnNode = _XMLDoc.CreateElement(param_str_ParameterName);
                return ReturnNode;
            }

        }
    }
}
