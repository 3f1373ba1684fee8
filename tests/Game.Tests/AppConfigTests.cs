/*
 * Tests the line-based key:value store in TXTReader against the app config file and a levels file
 * in the taken-cases directory. Each test first calls IOHelper.DirectoryExists with true on its
 * target directory. It then writes through AddLineValue or SetLine and reads back with
 * GetLineValue, GetAllKeys or GetAllLinesGroupedByIntValue.
 */
using System.IO;
using ELVAVAN;
using Xunit;

public class AppConfigTests : GameTest
{
    [Fact]
    public void SetLineRewritesAnExistingKeyAndNeverAddsAMissingOne()
    {
        IOHelper.DirectoryExists(Globals.appConfigPath, true);
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "lang", "en");
        TXTReader.AddLineValue(Globals.appConfigPath, Globals.appConfigFileName, "masterSound", "100");

        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "masterSound", "40");
        // FinishedCase is not yet in the file, and the asserts below expect this call to leave the
        // file unchanged.
        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase", "1");

        Assert.Equal("40", TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "masterSound"));
        Assert.Equal("en", TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "lang"));
        // A key that is absent reads back as an empty string, not null.
        Assert.Equal("", TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "FinishedCase"));
        Assert.Equal(new[] { "lang", "masterSound" }, TXTReader.GetAllKeys(Globals.appConfigPath, Globals.appConfigFileName));
    }

    [Fact]
    public void AMissingFileReadsEmptyAndSetLineCreatesIt()
    {
        IOHelper.DirectoryExists(Globals.appConfigPath, true);

        Assert.Equal("", TXTReader.GetLineValue(Globals.appConfigPath, Globals.appConfigFileName, "lang"));
        // With no file, GetAllKeys gives null while GetLineValue gives "".
        Assert.Null(TXTReader.GetAllKeys(Globals.appConfigPath, Globals.appConfigFileName));

        TXTReader.SetLine(Globals.appConfigPath, Globals.appConfigFileName, "lang", "ch");

        // The file stores one key:value pair per line.
        Assert.Equal("lang:ch", File.ReadAllText(Path.Combine(Globals.appConfigPath, Globals.appConfigFileName)).Trim());
    }

    [Fact]
    public void ValuesGroupByTheirIntegerLevel()
    {
        IOHelper.DirectoryExists(Globals.takenCasesDirectory, true);
        foreach (var line in new[] { "a:2", "b:0", "c:2" })
            TXTReader.AddLineValue(Globals.takenCasesDirectory, "levels.txt", line.Split(':')[0], line.Split(':')[1]);

        var groups = TXTReader.GetAllLinesGroupedByIntValue(Globals.takenCasesDirectory, "levels.txt");

        Assert.Equal(new[] { "b" }, groups[0]);
        // Level 1 holds no key, yet the test expects an empty group at that index.
        Assert.Empty(groups[1]);
        Assert.Equal(new[] { "a", "c" }, groups[2]);
    }
}
