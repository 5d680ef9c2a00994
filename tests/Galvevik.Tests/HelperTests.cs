/*
 * Tests three helpers by their results. MiscModule's CreateXMLFile and ReadXMLFile keep key=value
 * lines under [Section] headers, each test on its own temporary path that is removed in finally.
 * RecordLoader.ReadUnitsFile parses a semicolon-separated Units.csv from the application's base
 * directory. HtmlTag splits a parameter string into named attributes.
 */
using System;
using System.IO;
using Compression;
using Galvevik.Controls;
using Galvevik.Helpers;
using Xunit;

namespace Galvevik.Tests
{
    public class HelperTests
    {
        [Fact]
        public void SettingsStore_WritesEachKeyOncePerSection_AndReadsItBack()
        {
            // The GUID folder does not exist yet, so the recursive delete in finally succeeds only
            // if the first write created it.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "settings.ini");
            try
            {
                MiscModule.CreateXMLFile(file, "LastSaveDirectory", "/first", "Settings");
                MiscModule.CreateXMLFile(file, "TimeStamp", "20240101", "Header");
                // Writing a key already in the section replaces its value in place rather than
                // adding a line. The same key under Header is a separate entry.
                MiscModule.CreateXMLFile(file, "LastSaveDirectory", "/second", "Settings");
                MiscModule.CreateXMLFile(file, "LastSaveDirectory", "/header", "Header");

                Assert.Equal("/second", MiscModule.ReadXMLFile(file, "LastSaveDirectory", "none", "Settings"));
                // Key and section are matched without regard to case.
                Assert.Equal("/header", MiscModule.ReadXMLFile(file, "lastsavedirectory", "none", "HEADER"));
                Assert.Equal("20240101", MiscModule.ReadXMLFile(file, "TimeStamp", "none", "Header"));
                Assert.Equal(new[] { "[Settings]", "LastSaveDirectory=/second", "[Header]", "TimeStamp=20240101", "LastSaveDirectory=/header" },
                    File.ReadAllLines(file));
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }

        [Fact]
        public void SettingsStore_ReturnsTheDefault_WhenFileSectionOrKeyIsMissing()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".ini");
            try
            {
                // The file does not exist yet, and reading it returns the default.
                Assert.Equal("default", MiscModule.ReadXMLFile(file, "Key", "default", "Settings"));
                MiscModule.CreateXMLFile(file, "Key", "value", "Settings");
                Assert.Equal("default", MiscModule.ReadXMLFile(file, "Other", "default", "Settings"));
                Assert.Equal("default", MiscModule.ReadXMLFile(file, "Key", "default", "Header"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void UnitsFile_GivesItsUnitsInFileOrder_SkippingShortLines()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Units.csv");
            // Fields are id;name;description;key. The empty line is skipped, while "7;;unnamed;x"
            // is kept with an empty name.
            File.WriteAllLines(file, new[] { "12;N;newton;k", "", "7;;unnamed;x", "3;lbf;pound-force;p" });
            try
            {
                var units = RecordLoader.ReadUnitsFile();

                Assert.Equal(new[] { 12, 7, 3 }, units.ConvertAll(u => u.UnitId));
                Assert.Equal(new[] { "N", "", "lbf" }, units.ConvertAll(u => u.Name));
                Assert.Equal("newton", units[0].Description);
                Assert.Equal("k", units[0].Key);
            }
            finally
            {
                File.Delete(file);
            }
            // Once the file is gone, the loader returns an empty list.
            Assert.Empty(RecordLoader.ReadUnitsFile());
        }

        [Fact]
        public void HtmlTag_KeepsItsNameAndTheAttributesOfItsParameterString()
        {
            // The parameter string holds name=value pairs, each ended by a semicolon.
            var tag = new HtmlTag("FONT", "color=red;size=3;");

            Assert.Equal("FONT", tag.Name);
            Assert.Equal("red", tag["color"]);
            Assert.Equal("3", tag["size"]);
            Assert.False(tag.Contains("face"));
            // With a single argument, the tag is named "text" and keeps the whole string under
            // that attribute.
            Assert.Equal("text", new HtmlTag("plain words").Name);
            Assert.Equal("plain words", new HtmlTag("plain words")["text"]);
        }
    }
}

namespace Galvevik.Controls
{
    // Stands in for the tag table of the WPF file MantrHTMLTypes.cs, which HtmlTag only names.
    internal class HTMLTagInfo { }
}
