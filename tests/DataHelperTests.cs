// Data helpers: string functions, string memory, math functions and file functions,
// called as the game's scripts call them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class DataHelperTests : IDisposable
{
    /// <summary>
    /// Each test gets a fresh folder under the temp path, since xUnit builds a new instance of the
    /// class for each test. Dispose removes the folder with everything in it.
    /// </summary>
    readonly string folder = Path.Combine(Path.GetTempPath(), "data-helper-tests-" + Guid.NewGuid().ToString("N"));
    readonly gStringFunction text = ScriptableObject.CreateInstance<gStringFunction>();
    readonly gStringMemory memory = ScriptableObject.CreateInstance<gStringMemory>();
    readonly gMathFunctions math = ScriptableObject.CreateInstance<gMathFunctions>();
    readonly FileFunctions files = ScriptableObject.CreateInstance<FileFunctions>();

    public DataHelperTests()
    {
        Directory.CreateDirectory(folder);
        // The tests read loaded log values from memory.GlobalMemory, so memory must be wired in
        // before any load or save.
        files.stringFunction = text;
        files.stringMemory = memory;
    }

    public void Dispose() => Directory.Delete(folder, true);

    string PathOf(string name) => Path.Combine(folder, name);

    // The default log as StartMenuControl.setupPlayer lays it out, 180 to 255 and one line past.
    static string DefaultLog()
    {
        // The log is a header, slots 180 to 182, then 183 to 254 as n:n*10 (with text at 208),
        // 255:2550 from the loop, a second 255 line and the end line: 79 lines in all.
        var lines = new List<string> { "<G5 Galactic Highway Log File Version: 1>", "180:1", "181:Jamerson", "182:ESLASOCE,51,188" };
        for (int n = 183; n <= 255; n++)
            lines.Add(n == 208 ? "208:The world eslasoce is plagued by killer mountain monkey" : n + ":" + n * 10);
        lines.Add("255:1739234, 183706.5");
        lines.Add("<G5 Galactic Highyway Log File End>");
        return string.Join("\n", lines);
    }

    [Fact]
    public void DefaultLogLoadsIntoSlots180To255()
    {
        File.WriteAllText(PathOf("JamersonLog file.log"), DefaultLog());
        // Slot 256 lies past the log's range. The test checks that the load leaves it alone and
        // that the second 255 line does not replace 2550.
        memory.GlobalMemory[256] = "1,ESLASOCE";
        Assert.True(files.LoadLogFile(PathOf("JamersonLog file.log")));
        Assert.Equal("1", memory.GlobalMemory[180]);
        Assert.Equal("Jamerson", memory.GlobalMemory[181]);
        Assert.Equal("ESLASOCE,51,188", memory.GlobalMemory[182]);
        Assert.Equal("The world eslasoce is plagued by killer mountain monkey", memory.GlobalMemory[208]);
        Assert.Equal("2550", memory.GlobalMemory[255]);
        Assert.Equal("1,ESLASOCE", memory.GlobalMemory[256]);
    }

    [Fact]
    public void SavedLogReplacesTheOldOneAndLoadsBackWithTheVersionRaised()
    {
        File.WriteAllText(PathOf("JamersonLog file.log"), DefaultLog());
        files.LoadLogFile(PathOf("JamersonLog file.log"));
        string log = PathOf("Kestrel-Log file.log");
        File.WriteAllText(log, "old log");
        files.DeleteFile(log);
        files.SaveLogFile(log);
        var lines = File.ReadAllLines(log);
        Assert.Equal("<G5 Galactic Highway Log File Version: 2>", lines[0]);
        Assert.Equal("180:2", lines[1]);
        Assert.Equal("181:Jamerson", lines[2]);
        Assert.Equal("<G5 Galactic Highyway Log File End>", lines.Last());
        // The 78 lines are the header, one line for each slot from 180 to 255 (76), and the end
        // line. The loaded log's second 255 line is not written back.
        Assert.Equal(78, lines.Length);
        var saved = (string[])memory.GlobalMemory.Clone();
        memory.GlobalMemory = new string[512];
        Assert.True(files.LoadLogFile(log));
        Assert.Equal("2", memory.GlobalMemory[180]);
        for (int n = 181; n <= 255; n++)
            Assert.Equal(saved[n], memory.GlobalMemory[n]);
    }

    [Fact]
    public void SavingOverALogReplacesItAndKeepsBracesAsTyped()
    {
        memory.GlobalMemory[180] = "1";
        memory.GlobalMemory[181] = "{0} {Kestrel}";
        string log = PathOf("Kestrel-Log file.log");
        File.WriteAllText(log, "<G5 Galactic Highway Log File Version: 1>\n180:1\n181:Jamerson\n");
        // The file already exists and was not deleted first, yet the save replaces it, and {0}
        // stays literal rather than being treated as a format placeholder.
        files.SaveLogFile(log);
        Assert.Equal("181:{0} {Kestrel}", File.ReadAllLines(log)[2]);
    }

    [Fact]
    public void LogLineWithoutAColonIsStoredWhole()
    {
        // Each slot value is what follows the colon. The header line is not stored, and the line
        // without a colon goes whole into slot 181.
        File.WriteAllText(PathOf("short.log"), "<G5 Galactic Highway Log File Version: 3>\n180:3\nKestrel\n182:A,B\n");
        files.LoadLogFile(PathOf("short.log"));
        Assert.Equal(new[] { "3", "Kestrel", "A,B" }, memory.GlobalMemory.Skip(180).Take(3));
    }

    [Fact]
    public void MissingFilesAreReportedNotThrown()
    {
        memory.GlobalMemory[181] = "Jamerson";
        // A missing log gives false and leaves memory as it was. Deleting a missing file throws
        // nothing, and loading an empty path gives the text -1.
        Assert.False(files.LoadLogFile(PathOf("nobody-Log file.log")));
        Assert.Equal("Jamerson", memory.GlobalMemory[181]);
        files.DeleteFile(PathOf("nobody-Log file.log"));
        Assert.Equal("-1", files.iFileLoadText(string.Empty));
    }

    [Fact]
    public void TextFilesSaveLoadAndAreListedByType()
    {
        files.iFileSaveText(PathOf("EquipmentData.txt"), "Pulse Laser,\r\nMissile,");
        File.WriteAllText(PathOf("JamersonLog file.log"), "");
        // The CRLF line ends come back exactly as saved. The *.log pattern lists only the log
        // file, by name, and leaves out the .txt file.
        Assert.Equal("Pulse Laser,\r\nMissile,", files.iFileLoadText(PathOf("EquipmentData.txt")));
        Assert.Equal(new[] { "JamersonLog file.log" }, files.iFileDirectoryData(folder, "*.log").Select(f => f.Name));
    }

    [Fact]
    public void MemorySlotsKeepStringsAndNumbersOnlyWithinRange()
    {
        // Slots run from 0 to 511. A set at 512 or -1 is dropped, and a get there gives an empty
        // string.
        memory.iGlobalStringSet("Jamerson", 511);
        memory.iGlobalStringSet("lost", 512);
        memory.iGlobalStringSet("lost", -1);
        Assert.Equal("Jamerson", memory.iGlobalStringGet(511));
        Assert.Equal(string.Empty, memory.iGlobalStringGet(512));
        Assert.DoesNotContain("lost", memory.GlobalMemory);
        memory.iGlobalStringSet("-2", 120);
        memory.iGlobalStringSet("2.5", 185);
        memory.iGlobalStringSet(string.Empty, 176);
        // As an int, an empty or out-of-range slot reads -1, while an out-of-range float read
        // gives 0.
        Assert.Equal(-2, memory.iGlobalStringGetInt(120));
        Assert.Equal(-1, memory.iGlobalStringGetInt(176));
        Assert.Equal(-1, memory.iGlobalStringGetInt(512));
        memory.iGlobalStringSet("7", 0);
        Assert.Equal(7, memory.iGlobalStringGetInt(0));
        Assert.Equal(2.5f, memory.iGlobalStringGetFloat(185));
        Assert.Equal(0f, memory.iGlobalStringGetFloat(-1));
    }

    [Fact]
    public void NumbersParseWithMinusOneForAnEmptyStringAndPrintWithTwoDecimals()
    {
        Assert.Equal(251, text.iStringValInt("251"));
        Assert.Equal(-1, text.iStringValInt(string.Empty));
        Assert.Equal(162678.3f, text.iStringValFloat("162678.3"));
        Assert.Equal("12.50", text.iStringFromFloat(12.5f));
    }

    [Fact]
    public void FindSplitAndReplaceAsTheGalaxyAndLogReaderUseThem()
    {
        // With false, case is ignored, so 0x finds 0X at index 4, just after The and its space.
        // With true, case counts and nothing is found.
        Assert.Equal(4, text.iStringFind("The 0X8F world", "0x", false));
        Assert.Equal(-1, text.iStringFind("The 0X8F world", "0x", true));
        Assert.Equal(-1, text.iStringFind(string.Empty, "0x", false));
        // Each character of the separator string splits on its own, the pieces keep their spaces,
        // and an empty text gives one empty piece.
        Assert.Equal(new[] { "Food", " 102", " 57" }, text.iStringSplit("Food, 102, 57", ","));
        Assert.Equal(new[] { "a", "b", "c" }, text.iStringSplit("a:b,c", ":,"));
        Assert.Equal(new[] { string.Empty }, text.iStringSplit(string.Empty, ","));
        Assert.Equal("line\nnext", text.iStringReplace("line<br>next", "<br>", "\n"));
        Assert.Equal("keep", text.iStringReplace("keep", string.Empty, "x"));
    }

    [Fact]
    public void CutCapitalizeAndPadAsTheGalaxyAndMarketUseThem()
    {
        Assert.Equal("ESLASOC", text.iStringLeft("ESLASOCE", 7));
        Assert.Equal("ESLASOCE", text.iStringLeft("ESLASOCE", 8));
        // Mid counts from 0, so start 1 with length 1 picks the S.
        Assert.Equal("S", text.iStringMid("ESLASOCE", 1, 1));
        Assert.Equal("Eslasoce", text.iStringToCapitlize("ESLASOCE"));
        Assert.Equal("Lave", text.iStringToCapitlize("lave"));
        Assert.Equal(string.Empty, text.iStringToCapitlize(string.Empty));
        // The text is padded up to width 6: 6 minus the 2 characters of 12 gives 4 spaces, and a
        // text longer than the width gives none.
        Assert.Equal("    ", text.iStringReturnSpaces("12", " ", 6));
        Assert.Equal(string.Empty, text.iStringReturnSpaces("1234567", " ", 6));
    }

    [Fact]
    public void DistanceIsMeasuredCompareIsStrictAndRandomStaysInRange()
    {
        // The differences 3, 4 and 12 give sqrt(9 + 16 + 144) = 13. Compare is true only below the
        // limit, so 99 passes and 100 does not.
        Assert.Equal(13f, math.iDistance(new Vector3(1, 2, 3), new Vector3(4, 6, 15)));
        Assert.True(math.iVectorCompare(new Vector3(0, 0, 99), Vector3.zero, 100));
        Assert.False(math.iVectorCompare(new Vector3(0, 0, 100), Vector3.zero, 100));
        // Fifty draws check that the result stays within 0 to 359 inclusive.
        for (int i = 0; i < 50; i++)
        {
            float r = math.iFloatRand(0, 359);
            Assert.InRange(r, 0f, 359f);
        }
    }
}
