/*
 * Tests the XML settings store using fresh temp paths that do not yet exist. Writes create the
 * file with a Settings root and section elements, and later writes update or add values; results
 * are checked by loading the file back with LINQ to XML. Reading a missing file, or reading or
 * writing a file that is not XML, throws RegistryOperationsException.
 */
using System;
using System.IO;
using System.Xml.Linq;
using SettingsXML;
using Xunit;

public class SettingsTests
{
    private static string NewFile()
    {
        // A GUID name gives each test its own file, which stays absent until the first write.
        return Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
    }

    [Fact]
    public void WriteSettingCreatesUpdatesAndAdds()
    {
        cSettings cConfig = new cSettings(NewFile());
        cConfig.WriteSetting("Window", "Width", "640", false);
        XDocument xDoc = XDocument.Load(cConfig.FileName);
        // The file is written with an XML 1.0 declaration.
        Assert.Equal("1.0", xDoc.Declaration.Version);
        Assert.Equal("640", xDoc.Root.Element("Window").Element("Width").Value);

        cConfig.WriteSetting("Window", "Width", "800", false);
        cConfig.WriteSetting("Window", "Height", "600", false);
        cConfig.WriteSetting("User", "Name", "ana", false);
        XElement xWindow = XDocument.Load(cConfig.FileName).Root.Element("Window");
        Assert.Equal("800", xWindow.Element("Width").Value);
        Assert.Equal("600", xWindow.Element("Height").Value);
        Assert.Equal("ana", XDocument.Load(cConfig.FileName).Root.Element("User").Element("Name").Value);
    }

    [Fact]
    public void WriteSettingSkipsOnlyNonEmptyValuesAndRefusesBadFiles()
    {
        cSettings cConfig = new cSettings(NewFile());
        // With true, a value is kept once it is non-empty, so Width stays 640. The empty Title is
        // still replaced by Main.
        cConfig.WriteSetting("Window", "Width", "640", true);
        cConfig.WriteSetting("Window", "Width", "800", true);
        cConfig.WriteSetting("Window", "Title", "", false);
        cConfig.WriteSetting("Window", "Title", "Main", true);
        Assert.Equal("640", cConfig.ReadSetting("Window", "Width"));
        Assert.Equal("Main", cConfig.ReadSetting("Window", "Title"));

        File.WriteAllText(cConfig.FileName, "not xml");
        Assert.Throws<RegistryOperationsException>(() => cConfig.WriteSetting("Window", "Width", "1", false));
    }

    [Fact]
    public void ReadSettingGivesEmptyForMissingAndThrowsForBadFiles()
    {
        cSettings cConfig = new cSettings(NewFile());
        // The file does not exist yet, so even a read throws.
        Assert.Throws<RegistryOperationsException>(() => cConfig.ReadSetting("Window", "Width"));
        cConfig.WriteSetting("Window", "Width", "640", false);
        // A missing name or section reads as an empty string, not an exception.
        Assert.Equal("", cConfig.ReadSetting("Window", "Height"));
        Assert.Equal("", cConfig.ReadSetting("Other", "Width"));

        File.WriteAllText(cConfig.FileName, "not xml");
        Assert.Throws<RegistryOperationsException>(() => cConfig.ReadSetting("Window", "Width"));
    }

    [Fact]
    public void GetAllChildOfNodeListsChildrenOrGivesNull()
    {
        cSettings cConfig = new cSettings(NewFile());
        Assert.Throws<RegistryOperationsException>(() => cConfig.GetAllChildOfNode("Settings/Window"));
        cConfig.WriteSetting("Window", "Width", "640", false);
        cConfig.WriteSetting("Window", "Height", "480", false);
        // Children come back in document order as Name|Value strings. An absent node gives null.
        Assert.Equal(new[] { "Width|640", "Height|480" }, cConfig.GetAllChildOfNode("Settings/Window"));
        Assert.Null(cConfig.GetAllChildOfNode("Settings/Missing"));
    }

    [Fact]
    public void RootAndDefaultFileName()
    {
        // A null or empty name falls back to config.xml.
        Assert.Equal("config.xml", new cSettings(null).FileName);
        Assert.Equal("config.xml", new cSettings("").FileName);

        cSettings cConfig = new cSettings(NewFile());
        // Root renames the root element for both writes and reads.
        cConfig.Root = "Config";
        cConfig.WriteSetting("Window", "Width", "640", false);
        Assert.Equal("Config", XDocument.Load(cConfig.FileName).Root.Name.LocalName);
        Assert.Equal("640", cConfig.ReadSetting("Window", "Width"));
    }
}
