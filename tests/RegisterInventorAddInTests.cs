/*
 * These tests run RegisterInventorAddIn.Program's private Main with captured console output and
 * empty input, then check the manifest it writes into a fresh folder.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class RegisterInventorAddInTests
{
    static string Run(params string[] args)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        // Empty input makes any read from the console get end of stream, so the test does not wait
        // for input.
        Console.SetIn(new StringReader(""));
        typeof(RegisterInventorAddIn.Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
        return output.ToString();
    }

    /// <summary>
    /// The parent folder has a new Guid name, so AddIns does not exist yet and no two tests share
    /// it.
    /// </summary>
    static string NewFolder() { return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "AddIns"); }

    [Fact]
    public void WritesTheManifestIntoANewFolderReplacingAnOlderOne()
    {
        string folder = NewFolder();

        Run("abc", "Tools", "First tools", "Tools.dll", "25", folder);
        // Both runs write the same file name; the Description check shows that the second run
        // replaced the first.
        Run("abc", "Tools", "My tools", "Tools.dll", "25", folder);

        string manifest = File.ReadAllText(Path.Combine(folder, "Tools.Inventor.addin"));
        Assert.StartsWith("<Addin Type=\"Standard\">", manifest);
        Assert.Contains("<ClientId>{abc}</ClientId>", manifest);
        Assert.Contains("<Description>My tools</Description>", manifest);
        Assert.Contains("<SupportedSoftwareVersionGreaterThan>25..</SupportedSoftwareVersionGreaterThan>", manifest);
    }

    [Fact]
    public void AnotherCountOfArgumentsWritesNothing()
    {
        string folder = NewFolder();

        // There are five arguments instead of six.
        string output = Run("abc", "Tools", "My tools", "Tools.dll", folder);

        Assert.StartsWith("Error:", output);
        Assert.False(Directory.Exists(folder));
    }
}
