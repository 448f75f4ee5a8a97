/*
 * Looks up localized user-interface text in XML resource files and checks installed DLL file
 * versions against minimums listed in an XML file. Each lookup opens its file through OpenXMLFile
 * and walks a forward-only XmlReader to an element whose Name attribute equals the requested key.
 * For menu, toolbar, message and caption text, it then reads the child element named after the
 * language and strips tab characters. Results come back through out parameters plus a
 * ProgrammErrors status. GetMessageText tries the ProgramMessage section before the
 * ProgramErrorMessage section, and BuildMessageBox reopens its file to append a program caption
 * and calls GetLabelFromXMLFile for the "Error" label. CheckDLLVersions runs GetMinimumDLLVersion
 * on each dll in the application directory and then on one fixed system32 file, stopping at the
 * first failure after showing a message box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

using ErrorLogging;
using ProgrammErrors = EASYBUSFunctions.ErrorReport.ProgrammErrors;
using ProgramMessages = EASYBUSFunctions.ErrorReport.ProgramMessages;

namespace EASYBUSFunctions
{
    // System-Section:
    public static class myXMLFunctions
    {
        /// <summary>
        /// Returns false instead of throwing when XmlReader.Create or the name check fails, and
        /// XML_File then stays null, so callers may only touch the reader after a true result. A
        /// null file name throws on Contains inside the try and also yields false. On success the
        /// reader is left open and the caller owns it and must Close it.
        /// </summary>
        private static bool OpenXMLFile(string param_str_FileName, out XmlReader XML_File)
        {
            XML_File = null;
            XmlReaderSettings xrs = new XmlReaderSettings();
            // Fragment conformance accepts input with several top-level elements or top-level text
            // instead of requiring one root element. Dropping insignificant whitespace keeps the
            // node stream down to elements and text, which the sibling and LocalName checks
            // further down rely on.
            xrs.ConformanceLevel = ConformanceLevel.Fragment;
            xrs.IgnoreWhitespace = true;
            xrs.IgnoreComments = false;
            try
            {
                // The extension test is a case-sensitive substring match on two spellings: "Menu"
                // becomes "Menu.xml" and "Menu.XML" is kept as is, but "Menu.Xml" becomes
                // "Menu.Xml.xml". A name containing ".xml" anywhere, such as "a.xml.bak", is left
                // unchanged.
                if (!param_str_FileName.Contains(".XML"))
                    if (!param_str_FileName.Contains(".xml"))
                        param_str_FileName = param_str_FileName + ".xml";
                XML_File = XmlReader.Create(param_str_FileName, xrs);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Goes to the first ToolBarMenu element and compares the Name attribute of its
        /// ToolBarMenuItem elements with param_str_MenuItem. On a match it reads the caption,
        /// tooltip and icon in the chosen language and returns OK. Otherwise it returns
        /// KonnteMenüEintragNichtFinden when no item matched, XMLFileHatDasFalscheFormat when there
        /// is no ToolBarMenu, or XMLFileNichtVorhanden when the file cannot be opened. All three
        /// outputs stay "" on every non-OK result.
        /// </summary>
        public static ProgrammErrors GetToolBarMenuCaption(string param_str_FileName, string param_str_MenuItem, string param_str_Language, out string out_str_Caption, out string out_str_Icon, out string out_str_ToolTipText)
        {
            XmlReader XML_File;
            out_str_ToolTipText = out_str_Icon = out_str_Caption = "";

            if (OpenXMLFile(param_str_FileName, out XML_File))
            {
                if (XML_File.ReadToFollowing("ToolBarMenu"))
                {
                    // The first item is found with ReadToFollowing and later ones with
                    // ReadToNextSibling. Only ToolBarMenuItem elements at the same level as the
                    // first one are compared, and the loop ends when the parent's end tag is
                    // reached.
                    bool blnsearchForMenuItems = XML_File.ReadToFollowing("ToolBarMenuItem");
                    while (blnsearchForMenuItems)
                    {
                        if (XML_File.HasAttributes)
                        {
                            if (XML_File.GetAttribute("Name") == param_str_MenuItem)
                            {
                                // The reader only moves forward, so Text must precede ToolTip,
                                // which must precede Icon inside the item. Each language read
                                // takes the first element of that name after the preceding tag. If
                                // an item lacks one of these elements, ReadToFollowing goes on
                                // past the item into later elements.
                                XML_File.ReadToFollowing("Text");
                                XML_File.ReadToFollowing(param_str_Language);
                                // ReadElementContentAsString returns the text and moves the reader
                                // past the end tag, ready for the next search. Only tabs are
                                // removed, so line breaks inside the text are kept.
                                out_str_Caption = XML_File.ReadElementContentAsString().Replace("\t", "");
                                XML_File.ReadToFollowing("ToolTip");
                                XML_File.ReadToFollowing(param_str_Language);
                                out_str_ToolTipText = XML_File.ReadElementContentAsString().Replace("\t", "");
                                XML_File.ReadToFollowing("Icon");
                                XML_File.ReadToFollowing(param_str_Language);
                                out_str_Icon = XML_File.ReadElementContentAsString().Replace("\t", "");
                                XML_File.Close();
                                return ProgrammErrors.OK;
                            }
                        }
                        blnsearchForMenuItems = XML_File.ReadToNextSibling("ToolBarMenuItem");
                    }
                    XML_File.Close();
                    return ProgrammErrors.KonnteMenüEintragNichtFinden;
                }
                else
                {
                    XML_File.Close();
                    return ProgrammErrors.XMLFileHatDasFalscheFormat;
                }
            }
            return ProgrammErrors.XMLFileNichtVorhanden;
        }

        /// <summary>
        /// Scans every MainItem in document order. For each one it first compares the MainItem's
        /// own Name, then the Name of the SubItem elements below it. A match yields caption,
        /// tooltip and icon in the chosen language. For dropdown entries (Input="Static") it also
        /// fills out_str_Items with the language text of each BoxItem under the following BoxItems
        /// element. The status values have the same meanings as in GetToolBarMenuCaption, except
        /// that no format error is reported.
        /// </summary>
        public static ProgrammErrors GetMenuCaption(string param_str_FileName, string param_str_MenuItem, string param_str_Language, out string out_str_Caption, out string out_str_Icon, out string out_str_ToolTipText, out string[] out_str_Items)
        {
            out_str_Caption = "";
            out_str_Icon = "";
            out_str_Items = null;
            out_str_ToolTipText = "";
            // out_str_Items ends up as an empty array rather than null. Callers can read Length
            // when nothing is found or when the entry is not a dropdown.
            out_str_Items = new string[] { };

            XmlReader XML_File;
            bool blnIsDropdownItem;
            out_str_ToolTipText = out_str_Icon = out_str_Caption = "";
            blnIsDropdownItem = false;
            if (OpenXMLFile(param_str_FileName, out XML_File))
            {
                // Skips the XML declaration, comments and other non-content nodes, so the scan
                // starts at the first element.
                XML_File.MoveToContent();
                // ReadToFollowing visits MainItem elements at any depth and continues from
                // wherever the SubItem scan of the previous MainItem left the reader.
                while (XML_File.ReadToFollowing("MainItem"))
                {
                    if (XML_File.HasAttributes)
                    {
                        // The dropdown flag is computed for every MainItem that has attributes,
                        // before the name test, so it is ready if this element is the match.
                        blnIsDropdownItem = XML_File.GetAttribute("Input") == "Static";
                        if (XML_File.GetAttribute("Name") == param_str_MenuItem)
                        {
                            XML_File.ReadToFollowing("Text");
                            XML_File.ReadToFollowing(param_str_Language);
                            out_str_Caption = XML_File.ReadElementContentAsString().Replace("\t", "");
                            XML_File.ReadToFollowing("ToolTip");
                            XML_File.ReadToFollowing(param_str_Language);
                            out_str_ToolTipText = XML_File.ReadElementContentAsString().Replace("\t", "");
                            XML_File.ReadToFollowing("Icon");
                            XML_File.ReadToFollowing(param_str_Language);


                            out_str_Icon = XML_File.ReadElementContentAsString().Replace("\t", "");
                            // BoxItems is searched forward from the Icon element, so it must come
                            // after Icon in the entry. A non-dropdown entry leaves out_str_Items
                            // empty.
                            if (blnIsDropdownItem)
                                if (XML_File.ReadToFollowing("BoxItems"))
                                {
                                    // ReadSubtree limits the inner reader to the BoxItems element,
                                    // so the loop stops at its end tag instead of collecting
                                    // BoxItem elements of later entries. The array grows by one
                                    // per BoxItem; three BoxItem elements give Length 3 after
                                    // three resizes, in file order.
                                    XmlReader XML_Items = XML_File.ReadSubtree();
                                    while (XML_Items.ReadToFollowing("BoxItem"))
                                    {
                                        XML_Items.ReadToFollowing(param_str_Language);
                                        Array.Resize(ref out_str_Items, out_str_Items.Length + 1);
                                        out_str_Items[out_str_Items.Length - 1] = XML_Items.ReadElementContentAsString().Replace("\t", "");
                                    }

                                }
                            XML_File.Close();
                            return ProgrammErrors.OK;
                        }
                    }
                    // Reached only when the MainItem's own name did not match. ReadToDescendant
                    // moves to the first SubItem below it, and a false result moves on to the next
                    // MainItem.
                    if (XML_File.ReadToDescendant("SubItem"))
                    {
                        if (XML_File.HasAttributes)
                        {
                            // A SubItem whose Type is "SubItem" is never treated as a dropdown,
                            // even when its Input is "Static".
                            blnIsDropdownItem = false;
                            if (XML_File.GetAttribute("Type") != "SubItem")
                                if (XML_File.GetAttribute("Input") == "Static")
                                    blnIsDropdownItem = true;
                            // For a requested name containing "toolStripSeparator", the first
                            // SubItem that has attributes returns OK with empty caption, icon and
                            // tooltip, without its Name being compared.
                            if (!param_str_MenuItem.Contains("toolStripSeparator"))
                            {
                                if (XML_File.GetAttribute("Name") == param_str_MenuItem)
                                {
                                    XML_File.ReadToFollowing("Text");
                                    XML_File.ReadToFollowing(param_str_Language);
                                    out_str_Caption = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    XML_File.ReadToFollowing("ToolTip");
                                    XML_File.ReadToFollowing(param_str_Language);
                                    out_str_ToolTipText = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    XML_File.ReadToFollowing("Icon");
                                    XML_File.ReadToFollowing(param_str_Language);


                                    out_str_Icon = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    if (blnIsDropdownItem)
                                        if (XML_File.ReadToFollowing("BoxItems"))
                                        {
                                            XmlReader XML_Items = XML_File.ReadSubtree();
                                            while (XML_Items.ReadToFollowing("BoxItem"))
                                            {
                                                XML_Items.ReadToFollowing(param_str_Language);
                                                Array.Resize(ref out_str_Items, out_str_Items.Length + 1);
                                                out_str_Items[out_str_Items.Length - 1] = XML_Items.ReadElementContentAsString().Replace("\t", "");
                                            }

                                        }
                                    XML_File.Close();
                                    return ProgrammErrors.OK;
                                }
                            }
                            else
                            {
                                out_str_Caption = "";
                                out_str_Icon = "";
                                out_str_ToolTipText = "";
                                XML_File.Close();
                                return ProgrammErrors.OK;
                            }
                        }
                        // The remaining SubItem siblings are compared by Name only; the separator
                        // test is not repeated here.
                        while (XML_File.ReadToNextSibling("SubItem"))
                        {
                            // The flag is reset for each sibling, so a dropdown sibling earlier in
                            // the list does not mark a later plain one.
                            blnIsDropdownItem = false;
                            if (XML_File.HasAttributes)
                            {
                                if (XML_File.GetAttribute("Type") != "SubItem")
                                    if (XML_File.GetAttribute("Input") == "Static")
                                        blnIsDropdownItem = true;

                                if (XML_File.GetAttribute("Name") == param_str_MenuItem)
                                {
                                    XML_File.ReadToFollowing("Text");
                                    XML_File.ReadToFollowing(param_str_Language);
                                    out_str_Caption = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    XML_File.ReadToFollowing("ToolTip");
                                    XML_File.ReadToFollowing(param_str_Language);
                                    out_str_ToolTipText = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    XML_File.ReadToFollowing("Icon");
                                    XML_File.ReadToFollowing(param_str_Language);

                                    out_str_Icon = XML_File.ReadElementContentAsString().Replace("\t", "");
                                    if (blnIsDropdownItem)
                                        if (blnIsDropdownItem)
                                            if (XML_File.ReadToFollowing("BoxItems"))
                                            {
                                                XmlReader XML_Items = XML_File.ReadSubtree();
                                                while (XML_Items.ReadToFollowing("BoxItem"))
                                                {
                                                    XML_Items.ReadToFollowing(param_str_Language);
                                                    Array.Resize(ref out_str_Items, out_str_Items.Length + 1);
                                                    out_str_Items[out_str_Items.Length - 1] = XML_Items.ReadElementContentAsString().Replace("\t", "");
                                                }

                                            }
                                    XML_File.Close();
                                    return ProgrammErrors.OK;
                                }
                            }
                        }
                    }
                }
                // Reached only after ReadToFollowing finds no further MainItem, meaning every
                // entry was compared without a match.
                XML_File.Close();
                return ProgrammErrors.KonnteMenüEintragNichtFinden;
            }
            return ProgrammErrors.XMLFileNichtVorhanden;
        }

         /// <summary>
         /// Looks up the ProgramErrorMessage entry whose Name equals the enum member's name.
         /// param_str_ErrorHappenedIn names a ProgramCaption whose language text BuildMessageBox
         /// appends to the caption.
         /// </summary>
         public static ProgrammErrors GetProgramErrorMessageText(string param_str_FileName, ProgrammErrors ProgrammErrorNumber, string param_str_ErrorHappenedIn, string param_str_Language, out string out_str_MessageBoxErrorMessage, out string out_str_MessageBoxErrorMessageCaption, out MessageBoxIcon out_MBI_MessageBoxIcon, out MessageBoxButtons out_MBB_MessageBoxButtons)
         {
             return BuildMessageBox(param_str_FileName, "ProgramErrorMessage", ProgrammErrorNumber.ToString(), param_str_ErrorHappenedIn, param_str_Language, out out_str_MessageBoxErrorMessage, out out_str_MessageBoxErrorMessageCaption, out out_MBI_MessageBoxIcon, out out_MBB_MessageBoxButtons);
         }

         /// <summary>
         /// Looks up the ProgramMessage entry named after the enum member. The empty happened-in
         /// argument means no caption text is appended.
         /// </summary>
         public static ProgrammErrors GetProgramMessageText(string param_str_FileName, ProgramMessages ProgrammMessage, string param_str_Language, out string out_str_Message, out string out_str_Caption, out MessageBoxIcon out_MBI_Icon, out MessageBoxButtons out_MBB_Buttons)
         {
             return BuildMessageBox(param_str_FileName, "ProgramMessage", ProgrammMessage.ToString(), "", param_str_Language, out out_str_Message, out out_str_Caption, out out_MBI_Icon, out out_MBB_Buttons);
         }

         /// <summary>
         /// Same lookup as the overload without placeholders. Here each DynamicStringValues[i] also
         /// replaces the marker "%/String" + (i + 1) + "/%" in the message text.
         /// </summary>
         public static ProgrammErrors GetProgramErrorMessageText(string param_str_FileName, ProgrammErrors ProgrammErrorNumber, string param_str_ErrorHappenedIn, string param_str_Language, out string out_str_MessageBoxErrorMessage, out string out_str_MessageBoxErrorMessageCaption, out MessageBoxIcon out_MBI_MessageBoxIcon, out MessageBoxButtons out_MBB_MessageBoxButtons, string[] DynamicStringValues)
         {
             return BuildMessageBox(param_str_FileName, "ProgramErrorMessage", ProgrammErrorNumber.ToString(), param_str_ErrorHappenedIn, param_str_Language, out out_str_MessageBoxErrorMessage, out out_str_MessageBoxErrorMessageCaption, out out_MBI_MessageBoxIcon, out out_MBB_MessageBoxButtons, DynamicStringValues);
         }

         /// <summary>
         /// ProgramMessage lookup with placeholder substitution, numbered from 1 as in
         /// BuildMessageBox.
         /// </summary>
         public static ProgrammErrors GetProgramMessageText(string param_str_FileName, ProgramMessages ProgrammMessage, string param_str_Language, out string out_str_Message, out string out_str_Caption, out MessageBoxIcon out_MBI_Icon, out MessageBoxButtons out_MBB_Buttons, string[] DynamicStringValues)
         {
             return BuildMessageBox(param_str_FileName, "ProgramMessage", ProgrammMessage.ToString(), "", param_str_Language, out out_str_Message, out out_str_Caption, out out_MBI_Icon, out out_MBB_Buttons, DynamicStringValues);
         }
         /// <summary>
         /// Forwards with null placeholder values, so no substitution takes place.
         /// </summary>
         public static ProgrammErrors GetMessageText(string param_str_FileName, string param_str_ErrorMessageType, string param_str_Language, out string out_str_Message, out string out_str_Caption, out MessageBoxIcon out_MBI_Icon, out MessageBoxButtons out_MBB_Buttons)
         {
             return GetMessageText(param_str_FileName, param_str_ErrorMessageType, param_str_Language, out out_str_Message, out out_str_Caption, out out_MBI_Icon, out out_MBB_Buttons, null);
         }
         /// <summary>
         /// Looks up a plain string key, first in the ProgramMessage section and, when that does
         /// not return OK, in the ProgramErrorMessage section. For example, a key listed only under
         /// ProgramErrorMessages yields the second call's outputs and status. The second call
         /// overwrites every output, including any fallback text the first call produced.
         /// </summary>
         public static ProgrammErrors GetMessageText(string param_str_FileName, string param_str_ErrorMessageType, string param_str_Language, out string out_str_Message, out string out_str_Caption, out MessageBoxIcon out_MBI_Icon, out MessageBoxButtons out_MBB_Buttons, string[] DynamicStringValues)
         {
             out_str_Caption = out_str_Message = null;
             ProgrammErrors err = BuildMessageBox(param_str_FileName, "ProgramMessage", param_str_ErrorMessageType, "", param_str_Language, out out_str_Message, out out_str_Caption, out out_MBI_Icon, out out_MBB_Buttons, DynamicStringValues);
             if (err != ProgrammErrors.OK)
                 err = BuildMessageBox(param_str_FileName, "ProgramErrorMessage", param_str_ErrorMessageType, "", param_str_Language, out out_str_Message, out out_str_Caption, out out_MBI_Icon, out out_MBB_Buttons, DynamicStringValues);
             return err;
         }

         /// <summary>
         /// Forwards with null placeholder values.
         /// </summary>
         public static ProgrammErrors BuildMessageBox(string param_str_FileName, string param_str_TagToRead, string param_str_TagContent, string param_str_ErrorHappenedIn, string param_str_Language, out string out_str_MessageBoxErrorMessage, out string out_str_MessageBoxErrorMessageCaption, out MessageBoxIcon out_MBI_MessageBoxIcon, out MessageBoxButtons out_MBB_MessageBoxButtons)
         {
             return BuildMessageBox(param_str_FileName, param_str_TagToRead, param_str_TagContent, param_str_ErrorHappenedIn, param_str_Language, out out_str_MessageBoxErrorMessage, out out_str_MessageBoxErrorMessageCaption, out out_MBI_MessageBoxIcon, out out_MBB_MessageBoxButtons, null);
         }

         /// <summary>
         /// Opens the file and goes to the container named param_str_TagToRead plus "s"
         /// ("ProgramMessage" becomes "ProgramMessages"). It scans the param_str_TagToRead entries
         /// for Name equal to param_str_TagContent and reads caption, text, icon and buttons from
         /// the match. It returns OK only when such an entry is found. A missing file, missing
         /// container, missing entry or a caught exception all return XMLFileNichtVorhanden, though
         /// the fallback text below may still have filled the outputs. The defaults are an OK
         /// button, no icon and null texts.
         /// </summary>
         public static ProgrammErrors BuildMessageBox(string param_str_FileName, string param_str_TagToRead, string param_str_TagContent, string param_str_ErrorHappenedIn, string param_str_Language, out string out_str_MessageBoxErrorMessage, out string out_str_MessageBoxErrorMessageCaption, out MessageBoxIcon out_MBI_MessageBoxIcon, out MessageBoxButtons out_MBB_MessageBoxButtons, string[] DynamicStringValues)
         {
             out_MBB_MessageBoxButtons = MessageBoxButtons.OK;
             out_MBI_MessageBoxIcon = MessageBoxIcon.None;
             out_str_MessageBoxErrorMessage = null;
             out_str_MessageBoxErrorMessageCaption = null;
             try
             {
             // Jump target for the key switch further down. It re-reads the error code and reopens
             // the file, so the lookup starts again from the beginning with the new key.
             HappenedIn:
                 int err = ErrorReport.GetErrorCode;
                 XmlReader XML_File;
                 if (OpenXMLFile(param_str_FileName, out XML_File))
                 {

                     // Moves onto the first node so that the following search starts inside the
                     // document.
                     if (XML_File.Read())
                     {
                         if (XML_File.ReadToFollowing(param_str_TagToRead + "s"))
                         {
                             // Consumes the container's start tag, so the first ReadToFollowing
                             // lands on the first entry inside it.
                             XML_File.ReadStartElement();
                             // blnread makes only the first search a ReadToFollowing and every
                             // later one a ReadToNextSibling. As a result, only entries at the
                             // same level as the first are compared, and the loop ends at the
                             // container's end tag.
                             bool blnloop = true, blnread = true;
                             while (blnloop)
                             {
                                 if (blnread)
                                 {
                                     blnloop = XML_File.ReadToFollowing(param_str_TagToRead);
                                     blnread = false;
                                 }
                                 else
                                     blnloop = XML_File.ReadToNextSibling(param_str_TagToRead);
                                 if (blnloop)
                                 {
                                     if (XML_File.HasAttributes)
                                     {
                                         if (XML_File.GetAttribute("Name") == param_str_TagContent)
                                         {
                                             // Each part is optional and an empty element is
                                             // skipped; <MessageBoxCaption/> leaves the caption
                                             // null, for example. Because every search runs
                                             // forward, the four parts must appear in this order,
                                             // and a missing one makes the search continue further
                                             // into the file.
                                             if (XML_File.ReadToFollowing("MessageBoxCaption"))
                                             {
                                                 if (!XML_File.IsEmptyElement)
                                                     if (XML_File.ReadToFollowing(param_str_Language))
                                                     {
                                                         out_str_MessageBoxErrorMessageCaption = XML_File.ReadElementContentAsString().Replace("\t", "");
                                                     }
                                             }

                                             if (XML_File.ReadToFollowing("MessageBoxText"))
                                             {
                                                 if (!XML_File.IsEmptyElement)
                                                     if (XML_File.ReadToFollowing(param_str_Language))
                                                     {
                                                         // ProgramMessage lookups, and error codes below
                                                         // -16535, use only the XML text. For an error lookup
                                                         // with a code from -16535 to -1, the text becomes
                                                         // the "Error" label, a space, the code and ": ",
                                                         // then the text from GetEasybusFehlermeldung, a line
                                                         // break and the XML text. With code -5, that is the
                                                         // label, " -5: ", the returned text, "\n" and the
                                                         // XML text. Codes in that range fit the short cast.
                                                         if (param_str_TagToRead == "ProgramMessage" || err < -16535)
                                                             out_str_MessageBoxErrorMessage = XML_File.ReadElementContentAsString().Replace("\t", "");
                                                         else
                                                         {
                                                             if (err < 0)
                                                             {
                                                                 string def;
                                                                 GetLabelFromXMLFile(param_str_FileName, "Error", param_str_Language, out def);
                                                                 def = def + " " + err + ": ";
                                                                 out_str_MessageBoxErrorMessage = def + EASYBUSCommands.EasyBusFehlerMeldungen.GetEasybusFehlermeldung((short)err, 0, param_str_Language);
                                                                 out_str_MessageBoxErrorMessage = out_str_MessageBoxErrorMessage + "\n" + XML_File.ReadElementContentAsString().Replace("\t", "");
                                                             }
                                                             else
                                                                 out_str_MessageBoxErrorMessage = XML_File.ReadElementContentAsString().Replace("\t", "");
                                                         }
                                                         // Placeholders are numbered from 1. With values
                                                         // {"A", "B"}, the text "%/String1/% to %/String2/%"
                                                         // becomes "A to B", and markers without a matching
                                                         // value stay in the text.
                                                         if (DynamicStringValues != null)
                                                         {
                                                             // For this one key, an index-2 value equal to the
                                                             // given string switches to a different entry and
                                                             // restarts the lookup. DynamicStringValues therefore
                                                             // needs at least three elements whenever this key is
                                                             // requested.
                                                             if (param_str_TagContent == "GeänderterBusSystemAufbauErkannt" && DynamicStringValues[2] == "fff fffe9")
                                                             {
                                                                 param_str_TagContent = "GeänderterBusSystemAufbauErkanntModulAntwortetNichtMehr";
                                                                 XML_File.Close();
                                                                 goto HappenedIn;
                                                             }
                                                             else
                                                                 for (short i = 0; i < DynamicStringValues.Length; i++)
                                                                 {
                                                                     out_str_MessageBoxErrorMessage = out_str_MessageBoxErrorMessage.Replace("%/String" + (short)(i + 1) + "/%", DynamicStringValues[i]);
                                                                 }
                                                         }
                                                     }
                                             }
                                             // "Error" and "Stop" map to Hand, "Information" to
                                             // Asterisk and "Warning" to Exclamation. Any other
                                             // text gives Exclamation, while a missing or empty
                                             // element keeps None.
                                             if (XML_File.ReadToFollowing("MessageBoxIcon"))
                                             {
                                                 if (!XML_File.IsEmptyElement)
                                                     switch (XML_File.ReadElementContentAsString().Replace("\t", ""))
                                                     {
                                                         case "Asterisk":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Asterisk;
                                                             break;
                                                         case "Error":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Hand;
                                                             break;
                                                         case "Exclamation":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Exclamation;
                                                             break;
                                                         case "Hand":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Hand;
                                                             break;
                                                         case "Information":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Asterisk;
                                                             break;
                                                         case "None":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.None;
                                                             break;
                                                         case "Question":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Question;
                                                             break;
                                                         case "Stop":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Hand;
                                                             break;
                                                         case "Warning":
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Exclamation;
                                                             break;
                                                         default:
                                                             out_MBI_MessageBoxIcon = MessageBoxIcon.Exclamation;
                                                             break;
                                                     }
                                             }

                                             // Reading the icon's content can leave the reader
                                             // already on the MessageBoxButtons start tag. A
                                             // further ReadToFollowing would then skip past it, so
                                             // the search runs only when the reader is not already
                                             // there.
                                             blnloop = true;
                                             if (XML_File.LocalName != "MessageBoxButtons")
                                                 blnloop = XML_File.ReadToFollowing("MessageBoxButtons");
                                             if (blnloop)
                                             {
                                                 // An unknown or empty buttons value leaves the OK
                                                 // button.
                                                 if (!XML_File.IsEmptyElement)
                                                     switch (XML_File.ReadElementContentAsString().Replace("\t", ""))
                                                     {
                                                         case "AbortRetryIgnore":
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.AbortRetryIgnore;
                                                             break;
                                                         case "OK":
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.OK;
                                                             break;
                                                         case "OKCancel":
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.OKCancel;
                                                             break;
                                                         case "RetryCancel":
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.RetryCancel;
                                                             break;
                                                         case "YesNo":
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.YesNo;
                                                             break;
                                                         case "YesNoCancel":
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.YesNoCancel;
                                                             break;
                                                         default:
                                                             out_MBB_MessageBoxButtons = MessageBoxButtons.OK;
                                                             break;
                                                     }
                                             }
                                             // The reader is closed here because the caption
                                             // lookup below reopens the file from the start.
                                             XML_File.Close();
                                             // When a source name is given, the language text of
                                             // the ProgramCaption with that Name is appended after
                                             // a space; caption "Error" and source text "Setup"
                                             // give "Error Setup". A null caption concatenates as
                                             // empty, giving " Setup". Tabs are not stripped from
                                             // this text.
                                             if (param_str_ErrorHappenedIn != "")

                                                 if (OpenXMLFile(param_str_FileName, out XML_File))
                                                 {
                                                     XML_File.MoveToContent();
                                                     if (XML_File.ReadToFollowing("ProgramCaptions"))
                                                     {
                                                         XML_File.ReadStartElement();
                                                         blnloop = true;
                                                         blnread = true;
                                                         while (blnloop)
                                                         {
                                                             if (blnread)
                                                             {
                                                                 blnloop = XML_File.ReadToFollowing("ProgramCaption");
                                                                 blnread = false;
                                                             }
                                                             else
                                                                 blnloop = XML_File.ReadToNextSibling("ProgramCaption");
                                                             if (blnloop)
                                                             {
                                                                 if (XML_File.HasAttributes)
                                                                 {
                                                                     if (XML_File.GetAttribute("Name") == param_str_ErrorHappenedIn)
                                                                     {
                                                                         if (XML_File.ReadToFollowing(param_str_Language))
                                                                         {
                                                                             string s = XML_File.ReadElementContentAsString();
                                                                             out_str_MessageBoxErrorMessageCaption = out_str_MessageBoxErrorMessageCaption + " " + s;
                                                                         }
                                                                     }
                                                                 }
                                                             }
                                                         }
                                                     }
                                                     XML_File.Close();
                                                 }
                                             // If the entry gave no message text and the code is
                                             // above -16535, the text comes from
                                             // GetEasybusFehlermeldung with an Exclamation icon
                                             // and an OK button. The caption becomes the "Error"
                                             // label plus a space and the code, replacing any
                                             // caption read above.
                                             if (err > -16535 && (out_str_MessageBoxErrorMessage == "" || out_str_MessageBoxErrorMessage == null))
                                             {
                                                 out_str_MessageBoxErrorMessage = EASYBUSCommands.EasyBusFehlerMeldungen.GetEasybusFehlermeldung((short)err, 0, param_str_Language);
                                                 out_MBI_MessageBoxIcon = MessageBoxIcon.Exclamation;
                                                 out_MBB_MessageBoxButtons = MessageBoxButtons.OK;
                                                 string abc;
                                                 GetLabelFromXMLFile(param_str_FileName, "Error", param_str_Language, out abc);
                                                 abc = abc + " " + err;
                                                 out_str_MessageBoxErrorMessageCaption = abc;
                                             }

                                             return ProgrammErrors.OK;
                                         }
                                     }
                                 }
                             }
                         }
                     }
                     XML_File.Close();
                 }

                 // The same fallback applies when the container or entry was not found. Its
                 // outputs are filled although the method still returns XMLFileNichtVorhanden.
                 if (err > -16535 && (out_str_MessageBoxErrorMessage == "" || out_str_MessageBoxErrorMessage == null))
                 {
                     out_str_MessageBoxErrorMessage = EASYBUSCommands.EasyBusFehlerMeldungen.GetEasybusFehlermeldung((short)err, 0, param_str_Language);
                     out_MBI_MessageBoxIcon = MessageBoxIcon.Exclamation;
                     out_MBB_MessageBoxButtons = MessageBoxButtons.OK;
                     string abc;
                     GetLabelFromXMLFile(param_str_FileName, "Error", param_str_Language, out abc);
                     abc = abc + " " + err;
                     out_str_MessageBoxErrorMessageCaption = abc;
                 }
             }
             catch (Exception XMLException)
             {
                 // Frame 0 is this method. StackTrace(true) asks for file name and line number,
                 // which are only available when debug symbols are present. The description and
                 // the caught exception are written through
                 // ErrorLogging.EventLogging.WriteEventLog as an Error entry.
                 StackTrace StackFrames = new StackTrace(true);
                 string CalledFromMySelf;
                 CalledFromMySelf = (string)("Delegate Callback-Function: " + StackFrames.GetFrame(0).GetMethod() + "in File: " + StackFrames.GetFrame(0).GetFileName() + " in Line: " + StackFrames.GetFrame(0).GetFileLineNumber());
                 ErrorLogging.EventLogging.WriteEventLog(CalledFromMySelf + " failed...\n", System.Reflection.Assembly.GetExecutingAssembly(), XMLException, EventLogEntryType.Error);
             }
             return ProgrammErrors.XMLFileNichtVorhanden;
         }
        //////////////////////////////// DLL Version Check ///////////////////////
        public static ProgrammErrors CheckDLLVersions() 
        {
            // Read all current files in the application directory:
            string CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // GetFiles returns full paths of the files directly in the application base directory,
            // without subdirectories.
            string[] filenames = Directory.GetFiles(CurrentDirectory);
            string[] DLLFiles = new string[] { };

            //filter all DLL to handle:
            for (short i = 0; i < filenames.Length; i++)
                if (filenames[i].Contains(".dll") || filenames[i].Contains(".DLL"))
                {
                    Array.Resize(ref DLLFiles, DLLFiles.Length + 1);
                    DLLFiles[DLLFiles.Length - 1] = filenames[i];
                }

            // select the MinimumRequired Version out of "HauptMenü.XML"
            // and build an Error-Message if wrong

            // Get all Versions from XML - File
            for (short i = 0; i < DLLFiles.Length; i++)
            {
                string VersionIs, VersionShould;
                // Each entry is a full path, and GetMinimumDLLVersion removes the directory part
                // before comparing names. DLLNichtExistent means the XML lists no such DLL, and it
                // is skipped so that unlisted DLLs pass the check.
                ProgrammErrors err = EASYBUSFunctions.myXMLFunctions.GetMinimumDLLVersion(EASYBUSCommands.SystemInformation.XML_Path, DLLFiles[i], out VersionIs, out VersionShould);
                if (err != ProgrammErrors.OK)
                    if (err != ProgrammErrors.DLLNichtExistent)
                    {
                        // The arguments are the DLL path, its installed version and the required
                        // minimum, in that order.
                        string[] StringArgs = { DLLFiles[i], VersionIs, VersionShould };
                        EASYBUSFunctions.ErrorReport.ShowMessageBox(err, StringArgs);
                            // The check stops at the first DLL that fails, after its message box
                            // is shown.
                            return err;
                        }
            }
            // CheckeasyB32 seperatly due to the "System32" folder
            DLLFiles = new string[] { Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\EASYB32E.dll" };
            string VersionIs2, VersionShould2;
            ProgrammErrors err2 = EASYBUSFunctions.myXMLFunctions.GetMinimumDLLVersion(EASYBUSCommands.SystemInformation.XML_Path, DLLFiles[0], out VersionIs2, out VersionShould2);
            if (err2 != ProgrammErrors.OK)
            {
                string[] StringArgs = { DLLFiles[0], VersionIs2, VersionShould2 };
                EASYBUSFunctions.ErrorReport.ShowMessageBox(err2, StringArgs);
                return err2;
            }
            return ProgrammErrors.OK;
        }

        /// <summary>
        /// Opens the file at param_str_FileName with "HauptMenü.XML" appended directly, so the path
        /// must already end with a separator. It scans the DLLFile entries under DLLVersionCheck
        /// for one whose Name matches the DLL. It returns OK or DLLVersionZuAlt for a listed DLL,
        /// DLLNichtExistent when none matches, XMLFileHatDasFalscheFormat without DLLVersionCheck,
        /// KonnteXMLFileNichtÖffnen when the first Read fails, and XMLFileNichtVorhanden when
        /// opening fails.
        /// </summary>
        private static ProgrammErrors GetMinimumDLLVersion(string param_str_FileName, string param_str_DLLName, out string out_str_VersionIs, out string out_str_VersionShould)
        {
            out_str_VersionIs = out_str_VersionShould = "";
            XmlReader XML_File;

            if (OpenXMLFile(string.Concat(param_str_FileName , "HauptMenü.XML"), out XML_File))
            {
                if (XML_File.Read())
                {

                    if (XML_File.ReadToFollowing("DLLVersionCheck"))
                    {
                        XML_File.ReadStartElement();
                        bool blnloop = true, blnread = true;
                        while (blnloop)
                        {
                            if (blnread)
                            {
                                blnloop = XML_File.ReadToFollowing("DLLFile");
                                blnread = false;
                            }
                            else
                                blnloop = XML_File.ReadToNextSibling("DLLFile");
                            if (blnloop)
                            {
                                if (XML_File.HasAttributes)
                                {
                                    // The FilePath attribute picks the directory to strip; any
                                    // other value leaves "", and then the full path must equal
                                    // Name. With FilePath "ApplicationPath", a base directory
                                    // "C:\App\" and the DLL "C:\App\Foo.dll", "FOO.DLL" is
                                    // compared with the upper-cased Name. Replace removes every
                                    // occurrence of the directory string, not only the leading
                                    // one.
                                    string selectedDLLPath = "";
                                    if (XML_File.GetAttribute("FilePath") == "System32Path")
                                        selectedDLLPath = Environment.GetEnvironmentVariable("SystemRoot") + "\\system32\\";
                                    else if (XML_File.GetAttribute("FilePath") == "ApplicationPath")
                                        selectedDLLPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\') + "\\";
                                    if (XML_File.GetAttribute("Name").ToUpper() == param_str_DLLName.Replace(selectedDLLPath , "").ToUpper())
                                    {
                                        string optionalVersion;
                                        optionalVersion = XML_File.GetAttribute("MinimumVersion");
                                        // The reader is closed before parsing, so none of the
                                        // returns below leave it open.
                                        XML_File.Close();
                                        out_str_VersionShould = optionalVersion;
                                        int MajorVersion = Convert.ToInt32(optionalVersion.Remove(optionalVersion.IndexOf(".")));
                                        optionalVersion = optionalVersion.Remove(0, optionalVersion.IndexOf(".") + 1);
                                        int MinorVersion = Convert.ToInt32(optionalVersion.Remove(optionalVersion.IndexOf(".")));
                                        optionalVersion = optionalVersion.Remove(0, optionalVersion.IndexOf(".") + 1);
                                        int BuildVersion = Convert.ToInt32(optionalVersion.Remove(optionalVersion.IndexOf(".")));
                                        optionalVersion = optionalVersion.Remove(0, optionalVersion.IndexOf(".") + 1);
                                        int PrivateVersion = Convert.ToInt32(optionalVersion);

                                        // out_str_VersionIs receives the installed FileVersion
                                        // string for the error message, while the comparison uses
                                        // the numeric parts.
                                        FileVersionInfo FVersionInfo = FileVersionInfo.GetVersionInfo(param_str_DLLName);
                                        out_str_VersionIs = FVersionInfo.FileVersion;
                                        if (MajorVersion < FVersionInfo.FileMajorPart)
                                            return ProgrammErrors.OK;
                                        else if (MajorVersion > FVersionInfo.FileMajorPart)
                                            return ProgrammErrors.DLLVersionZuAlt;
                                        if (MinorVersion < FVersionInfo.FileMinorPart)
                                            return ProgrammErrors.OK;
                                        else if (MinorVersion > FVersionInfo.FileMinorPart)
                                            return ProgrammErrors.DLLVersionZuAlt;
                                        if (BuildVersion < FVersionInfo.FileBuildPart)
                                            return ProgrammErrors.OK;
                                        else if (BuildVersion > FVersionInfo.FileBuildPart)
                                            return ProgrammErrors.DLLVersionZuAlt;
                                        if (PrivateVersion < FVersionInfo.FilePrivatePart)
                                            return ProgrammErrors.OK;
                                        else if (PrivateVersion > FVersionInfo.FilePrivatePart)
                                            return ProgrammErrors.DLLVersionZuAlt;

                                        // Everything checks out AOK:
                                        return ProgrammErrors.OK;
                                    }
                                }
                            }
                        }
                        // The DLLVersionCheck list was scanned to its end without a matching Name.
                        XML_File.Close();
                        return ProgrammErrors.DLLNichtExistent;
                    }
                    XML_File.Close();
                    return ProgrammErrors.XMLFileHatDasFalscheFormat;
                }
                XML_File.Close();
                return ProgrammErrors.KonnteXMLFileNichtÖffnen;
            }
            return ProgrammErrors.XMLFileNichtVorhanden;
        }
        /// <summary>
        /// Returns true with the language text of the first ProgramCaption, after a ProgramCaptions
        /// element, whose Name equals param_str_Tag. It returns false with "" when the tag is
        /// empty, when the file cannot be opened or when nothing matches. An empty tag returns
        /// before the file is opened.
        /// </summary>
        public static bool GetLabelFromXMLFile(string param_str_FileName, string param_str_Tag, string param_str_Language, out string param_str_Content)
        {
            param_str_Content = "";
            if (param_str_Tag != "")
            {
                XmlReader XML_File;
                if (OpenXMLFile(param_str_FileName, out XML_File))
                {
                    XML_File.MoveToContent();
                    if (XML_File.ReadToFollowing("ProgramCaptions"))
                    {
                        // ReadToFollowing visits ProgramCaption elements at any depth after
                        // ProgramCaptions, not only its direct children.
                        while (XML_File.ReadToFollowing("ProgramCaption"))
                            if (XML_File.HasAttributes)
                                if (XML_File.GetAttribute("Name") == param_str_Tag)
                                {
                                    // If the matching caption has no element for this language,
                                    // the forward search continues into later elements.
                                    if (XML_File.ReadToFollowing(param_str_Language))
                                    {
                                        // Real line breaks and tabs are removed first, so layout
                                        // breaks in the file disappear. Only then does the literal
                                        // four-character marker backslash-n-backslash-r become one
                                        // newline, so "A\n\rB" written with backslashes yields two
                                        // lines.
                                        param_str_Content = XML_File.ReadElementContentAsString().Replace("\t", "").Replace("\n", "").Replace("\r", "").Replace("\\n\\r", "\n");
                                        XML_File.Close();
                                        return true;
                                    }
                                }
                    }
                    XML_File.Close();
                }
            }
            return false;
        }
    }


}
