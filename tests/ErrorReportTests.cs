/*
 * Checks that ErrorReport and myXMLFunctions read program messages from a menu XML file. Each test
 * writes its own small file with two named messages, points the reader at it, and deletes the file
 * in a finally. One test follows a known name through its German caption, its text with
 * placeholders filled, its icon and its buttons. The other asks for a name the file lacks and
 * checks what comes back.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using EASYBUSFunctions;

public class ErrorReportTests
{
    static string WriteMessageFile()
    {
        // The random prefix keeps repeated runs apart, while the name still ends in HauptMenü.XML.
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + "HauptMenü.XML");
        File.WriteAllText(file,
            "<Menu><ProgramErrorMessages>" +
            "<ProgramErrorMessage Name=\"XMLFileNichtVorhanden\"><MessageBoxCaption><English>XML</English><German>XML</German></MessageBoxCaption>" +
            "<MessageBoxText><English>No file</English><German>Keine Datei</German></MessageBoxText><MessageBoxIcon>Warning</MessageBoxIcon><MessageBoxButtons>OK</MessageBoxButtons></ProgramErrorMessage>" +
            "<ProgramErrorMessage Name=\"DLLVersionZuAlt\"><MessageBoxCaption><English>DLL check</English><German>DLL-Prüfung</German></MessageBoxCaption>" +
            "<MessageBoxText><English>%/String1/% is %/String2/%, needs %/String3/%.</English><German>%/String1/% hat %/String2/%, benötigt %/String3/%.</German></MessageBoxText>" +
            "<MessageBoxIcon>Error</MessageBoxIcon><MessageBoxButtons>YesNo</MessageBoxButtons></ProgramErrorMessage>" +
            "</ProgramErrorMessages></Menu>");
        return file;
    }

    [Fact]
    public void ErrorMessage_ReadsCaptionTextIconAndButtonsOfItsNameInTheLanguage()
    {
        string file = WriteMessageFile();
        try
        {
            // ErrorReport keeps path and language in static members, so both are set before the
            // error code that the following reads depend on.
            ErrorReport.XMLPathAndFileName = file;
            ErrorReport.LanguageNameInEnglish = "German";
            ErrorReport.SetErrorCode(ErrorReport.ProgrammErrors.DLLVersionZuAlt, 0, "");

            // The three strings fill %/String1/%, %/String2/% and %/String3/% in that order in the
            // German text of DLLVersionZuAlt.
            Assert.Equal("a.dll hat 1.0, benötigt 2.0.", ErrorReport.GetErrorMessage(new[] { "a.dll", "1.0", "2.0" }));
            Assert.Equal("DLL-Prüfung", ErrorReport.ErrorMessageBoxCaption);
            Assert.Equal(MessageBoxIcon.Error, ErrorReport.ErrorMessageBoxIcon);
            Assert.Equal(MessageBoxButtons.YesNo, ErrorReport.ErrorMessageBoxButtons);
        }
        finally { File.Delete(file); }
    }

    [Fact]
    public void MessageName_MissingFromTheFile_GivesNoTextButAnError()
    {
        string file = WriteMessageFile();
        try
        {
            ErrorReport.SetErrorCode(ErrorReport.ProgrammErrors.XMLFileNichtVorhanden, 0, "");

            // ZyklusZeitWurdeGeändert is absent from the written file, so the lookup must return a
            // code other than OK and leave the out values at null, MessageBoxIcon.None and
            // MessageBoxButtons.OK.
            ErrorReport.ProgrammErrors err = myXMLFunctions.GetMessageText(file, "ZyklusZeitWurdeGeändert", "German",
                out string text, out string caption, out MessageBoxIcon icon, out MessageBoxButtons buttons, new[] { "1 s" });

            Assert.NotEqual(ErrorReport.ProgrammErrors.OK, err);
            Assert.Null(text);
            Assert.Null(caption);
            Assert.Equal(MessageBoxIcon.None, icon);
            Assert.Equal(MessageBoxButtons.OK, buttons);
        }
        finally { File.Delete(file); }
    }
}
