/*
 * Tests the add-in three ways: clicking through its COM interface and reading the rewritten
 * hierarchy file back, running the example program in a child process with a missing page ID, and
 * serializing an empty section directly. The first two write a temporary hierarchy file and point
 * ONENOTE_HIERARCHY at it before the add-in runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;
using OneNoteAddin;
using SortPagesNameSpace;
using Xunit;

public class SortPagesTests
{
    [Fact]
    public void clickSortsPagesOfTheSectionKeepingSubpagesUnderTheirParent()
    {
        string path = Path.GetTempFileName();
        // Soups owns two subpages, Tomato then Leek, and Bread comes last, so a correct sort must
        // move whole groups and also sort inside one.
        File.WriteAllText(path, "<one:Notebooks xmlns:one=\"http://schemas.microsoft.com/office/onenote/2007/onenote\"><one:Notebook name=\"N\" ID=\"{N}\"><one:Section name=\"S\" ID=\"{S}\">"
            + "<one:Page name=\"Cakes\" ID=\"{1}\" /><one:Page name=\"Soups\" ID=\"{2}\" /><one:Page name=\"Tomato\" ID=\"{3}\" isSubPage=\"true\" />"
            + "<one:Page name=\"Leek\" ID=\"{4}\" isSubPage=\"true\" /><one:Page name=\"Bread\" ID=\"{5}\" /></one:Section></one:Notebook></one:Notebooks>");
        Environment.SetEnvironmentVariable("ONENOTE_HIERARCHY", path);

        IOneNoteAddIn addIn = new SortPagesAddin.AddInSample();
        // {3} is a subpage, yet the click sorts its whole section {S}.
        Assert.True(addIn.OnClick("{3}"));

        XmlDocument notebook = new XmlDocument();
        notebook.Load(path);
        IEnumerable<string> pages = notebook.GetElementsByTagName("one:Page").Cast<XmlElement>()
            .Select(page => page.GetAttribute("name") + (page.GetAttribute("isSubPage") == "true" ? " (sub)" : ""));
        // Bread, Cakes and Soups are sorted by name, and Soups keeps its subpages right after it,
        // now ordered Leek before Tomato.
        Assert.Equal(new[] { "Bread", "Cakes", "Soups", "Leek (sub)", "Tomato (sub)" }, pages);
    }

    [Fact]
    public void clickOnAPageThatOneNoteLacksShowsTheErrorAndLeavesOneNoteRunning()
    {
        string path = Path.GetTempFileName();
        // With no notebooks in the file, the lookup of {X} has nothing to match and throws.
        File.WriteAllText(path, "<one:Notebooks xmlns:one=\"http://schemas.microsoft.com/office/onenote/2007/onenote\" />");
        ProcessStartInfo start = new ProcessStartInfo("mono", "Example.exe {X}") { UseShellExecute = false, RedirectStandardOutput = true };
        start.EnvironmentVariables["ONENOTE_HIERARCHY"] = path;
        Process example = Process.Start(start); //the example does OneNote's part in its own process
        // This waits at most 30 seconds and sends Return after each second the process is still
        // running.
        for (int i = 0; i < 30 && !example.WaitForExit(1000); i++)
            Process.Start("xdotool", "key Return").WaitForExit(); //presses OK on the add-in's message box
        Assert.Equal(0, example.ExitCode);
        Assert.Equal("True", example.StandardOutput.ReadToEnd().Trim());
    }

    [Fact]
    public void emptySectionIsSentBackAsTheSectionAlone()
    {
        Section section = new Section("{S}");
        section.Pages = new List<Page>();
        section.sortPages();
        XmlDocument update = new XmlDocument();
        update.LoadXml(section.to_OneNoteXML());
        Assert.Equal("{S}", update.DocumentElement.GetAttribute("ID"));
        // A section with no pages is sent as an empty element carrying only its ID.
        Assert.False(update.DocumentElement.HasChildNodes);
    }
}
