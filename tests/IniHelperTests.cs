/*
 * Checks that IniHelper round-trips strings, ints, booleans and floats across sections, falls back
 * to supplied defaults when a key or section is absent, and deletes by key, by section or
 * entirely.
 */
using System;
using System.IO;
using Xunit;

namespace Avatar.Tests
{
    public class IniHelperTests
    {
        [Fact]
        public void WritesAndReadsBack()
        {
            string data = AppDomain.CurrentDomain.BaseDirectory + "Data";
            // Removing the Data folder first proves the first write creates it.
            if (Directory.Exists(data))
                Directory.Delete(data, true);
            IniHelper.WriteString("Main", "Name", "first");
            Assert.True(Directory.Exists(data));
            // Overwriting the key with non-ASCII text checks both replacement and encoding.
            IniHelper.WriteString("Main", "Name", "示例软件");
            IniHelper.WriteInt("Main", "Count", 42);
            IniHelper.WriteBoolean("Other", "On", true);
            IniHelper.WriteString("Other", "Ratio", "2.5");

            Assert.Equal("示例软件", IniHelper.GetString("Main", "Name"));
            Assert.Equal(42, IniHelper.GetInt("Main", "Count"));
            Assert.True(IniHelper.GetBoolean("Other", "On"));
            Assert.Equal(2.5f, IniHelper.GetFloat("Other", "Ratio"));
            Assert.Equal("none", IniHelper.GetString("Main", "Missing", "none"));
            Assert.Equal(7, IniHelper.GetInt("Missing", "Count", 7));
            Assert.True(IniHelper.GetBoolean("Other", "Missing", true));
        }

        [Fact]
        public void DeletesKeySectionAndAll()
        {
            IniHelper.WriteString("A", "One", "1");
            IniHelper.WriteString("A", "Two", "2");
            IniHelper.WriteString("B", "Three", "3");
            IniHelper.WriteString("C", "Four", "4");

            IniHelper.DeleteKey("A", "One");
            // A deleted key reads back as an empty string when no default is given.
            Assert.Equal("", IniHelper.GetString("A", "One"));
            Assert.Equal("2", IniHelper.GetString("A", "Two"));

            IniHelper.ClearSection("B");
            Assert.Equal("", IniHelper.GetString("B", "Three"));
            // Clearing one section leaves the other sections intact.
            Assert.Equal("2", IniHelper.GetString("A", "Two"));
            Assert.Equal("4", IniHelper.GetString("C", "Four"));

            IniHelper.ClearAllSection();
            // Clearing everything leaves an empty file.
            Assert.Equal("", File.ReadAllText(IniHelper.file));
        }
    }
}
