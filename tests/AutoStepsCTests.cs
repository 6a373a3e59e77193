/*
 * Tests drive AutoStepsC.Program in three ways: the private file-type registration methods through
 * reflection, the workflow methods against StubApplication objects, and the built executable as a
 * separate process. Each workflow test puts its own application into the static InventorApp first,
 * so GetWorkflowAddIn skips the Marshal lookup. The test then reads back what WorkflowAddIn
 * recorded. Registration tests read the current user's registry classes afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Inventor.Stubs;
using Microsoft.Win32;
using Xunit;

public class AutoStepsCTests
{
    // With no display, a message box that should not appear throws instead of waiting.
    static AutoStepsCTests() { Environment.SetEnvironmentVariable("DISPLAY", null); }

    static void Call(string name)
    {
        // Both methods take no arguments, so the argument array is null; anything they throw
        // arrives wrapped in a TargetInvocationException.
        typeof(AutoStepsC.Program).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
    }

    static WorkflowAddIn LoadWorkflowAddIn()
    {
        var app = new StubApplication();
        var addIn = new StubApplicationAddIn();
        // The key must match AddInClientId exactly, braces included, because the indexer is a
        // plain Dictionary lookup.
        app.AddIns.ById[AutoStepsC.Program.AddInClientId] = addIn;
        AutoStepsC.Program.InventorApp = app;
        return addIn.Workflows;
    }

    [Fact]
    public void RegisterWritesTheFileTypeForTheCurrentUser()
    {
        Call("RegisterFileType");

        string exe = Assembly.GetExecutingAssembly().Location;
        using (var type = Registry.CurrentUser.OpenSubKey(@"Software\Classes\AutoSteps.asw"))
        {
            Assert.Equal(Path.Combine(Path.GetDirectoryName(exe), "AutoSteps_Icon.ico"), type.OpenSubKey("DefaultIcon").GetValue(""));
            Assert.Equal("\"" + exe + "\" \"%1\"", type.OpenSubKey(@"shell\open\command").GetValue(""));
        }
        Assert.Equal("AutoSteps.asw", Registry.CurrentUser.OpenSubKey(@"Software\Classes\.asw").GetValue(""));
    }

    [Fact]
    public void RegisterWithoutTheIconWritesNothing()
    {
        string icon = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AutoSteps_Icon.ico");
        // Clearing the class first means the Null check below shows that RegisterFileType wrote
        // nothing, rather than reading a key left by another test.
        Call("UnregisterFileType");
        // The finally block puts the icon back so other tests still find it.
        File.Move(icon, icon + ".away");
        try
        {
            Call("RegisterFileType");
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\AutoSteps.asw"));
        }
        finally { File.Move(icon + ".away", icon); }
    }

    [Fact]
    public void UnregisterRemovesTheClassAndBlanksTheExtension()
    {
        Call("RegisterFileType");
        Call("UnregisterFileType");

        Assert.Null(Registry.CurrentUser.OpenSubKey(@"Software\Classes\AutoSteps.asw"));
        // The extension key stays but its default value is emptied.
        Assert.Equal("", Registry.CurrentUser.OpenSubKey(@"Software\Classes\.asw").GetValue(""));
    }

    [Fact]
    public void RunHandsTheFileSilenceAndSetValuesToTheAddIn()
    {
        var addIn = LoadWorkflowAddIn();

        // Passing noSilent false must reach the add-in as Silent true, since StartWorkflow passes
        // the negated flag.
        AutoStepsC.Program.StartWorkflow("/work/w.asw", false, "a,b".Split(','));

        Assert.Equal("/work/w.asw", addIn.RunFile);
        Assert.True(addIn.Silent);
        Assert.Equal(new[] { "a", "b" }, addIn.SetArgs);
    }

    [Fact]
    public void SilentRunWithoutTheAddInShowsNothing()
    {
        // No add-in is listed, so the indexer throws; a message box from the catch would throw
        // here too because DISPLAY is cleared.
        AutoStepsC.Program.InventorApp = new StubApplication();

        AutoStepsC.Program.StartWorkflow("/work/w.asw", false, new[] { "" });
    }

    [Fact]
    public void OpenHasTheAddInOpenTheFile()
    {
        var addIn = LoadWorkflowAddIn();

        AutoStepsC.Program.OpenWorkflowFile("/work/w.asw");

        Assert.Equal("/work/w.asw", addIn.OpenedFile);
    }

    [Fact]
    public void StartWithOnlyASwitchOpensNothing()
    {
        // Started as the README says; opening a file would end in a message box that stays open
        // until timeout stops the program.
        string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // The configuration folder name is reused: for tests/bin/Debug/net48 it takes "Debug" and
        // builds .../src/bin/Debug/net48/AutoStepsC.exe.
        string exe = Path.Combine(dir, "../../../../001_AutoStepsC/src/bin", Path.GetFileName(Path.GetDirectoryName(dir)), "net48/AutoStepsC.exe");
        // xvfb-run -a supplies a display; if the program hangs, timeout kills it after 20 seconds
        // and returns a non-zero exit code.
        var start = Process.Start("xvfb-run", "-a timeout 20 mono \"" + exe + "\" /nosilent");
        start.WaitForExit();

        Assert.Equal(0, start.ExitCode);
    }
}
