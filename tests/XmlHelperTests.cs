/*
 * Checks that GetLabelFromXMLFile finds a ProgramCaption by its Name attribute and returns the
 * text of the child element named after the language. The caption XML is written to a uniquely
 * named temp file that the finally block deletes.
 */
using System.IO;
using Xunit;
using XML_Helper;

public class XmlHelperTests
{
    [Fact]
    public void GetLabelFromXMLFile_ReadsTheCaptionInTheAskedLanguage()
    {
        string file = Path.Combine(Path.GetTempPath(), "captions_" + Path.GetRandomFileName() + ".XML");
        File.WriteAllText(file,
            "<Menu><ProgramCaptions>" +
            "<ProgramCaption Name=\"HM_Datei\"><German>Datei</German><English>File</English></ProgramCaption>" +
            "<ProgramCaption Name=\"HM_Hilfe\"><German>Hilfe</German><English>Help</English></ProgramCaption>" +
            "</ProgramCaptions></Menu>");
        try
        {
            Assert.True(XML_Helper_Functions.GetLabelFromXMLFile(file, "HM_Hilfe", "English", out string english));
            Assert.Equal("Help", english);
            Assert.True(XML_Helper_Functions.GetLabelFromXMLFile(file, "HM_Datei", "German", out string german));
            Assert.Equal("Datei", german);
            // An unknown name returns false and sets the out value to an empty string.
            Assert.False(XML_Helper_Functions.GetLabelFromXMLFile(file, "HM_Fehlt", "German", out string missing));
            Assert.Equal("", missing);
        }
        finally { File.Delete(file); }
    }
}
