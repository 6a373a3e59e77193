/*
 * Reads the command-line arguments and either registers or removes a per-user association for .asw
 * files, starts a workflow with /run:, or opens a workflow file passed as a plain path.
 * Registration writes a ProgID under HKCU Software\Classes with an icon and an open command, and
 * unregistration deletes it. Both registry methods swallow every exception, so failures pass
 * silently.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace AutoStepsC
{
    static partial class Program
    {
        /// <summary>
        /// P/Invoke into user32 that brings the window with the given handle to the foreground.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // GetCommandLineArgs puts the executable path in element 0, which is skipped so that
            // the program is never taken for a workflow file.
            string[] args = Environment.GetCommandLineArgs().Skip(1).ToArray();
            string filePath = "";
            bool noSilent = false;
            bool isRegister = false;
            bool isUnregister = false;
            bool isRun = false;
            string setArgs = "";

            // With no arguments Main returns at once without showing any window.
            if (args.Length > 0)
            {
                foreach (string arg in args)
                {
                    // The break stops scanning, so arguments after /register or /unregister are
                    // ignored, and these two are acted on before any run or open request.
                    if (arg == "/register") { isRegister = true; break; }
                    else if (arg == "/unregister") { isUnregister = true; break; }
                    else if (arg.StartsWith("/set:")) setArgs = arg.Substring(5);
                    else if (arg.StartsWith("/run:")) { isRun = true; filePath = arg.Substring(5); }
                    else if (arg.StartsWith("/nosilent")) noSilent = true;
                    else if (System.IO.File.Exists(arg)) filePath = arg;
                }

                if (isRegister) { RegisterFileType(); return; }
                if (isUnregister) { UnregisterFileType(); return; }

                if (isRun && !string.IsNullOrEmpty(filePath))
                {
                    // Split always yields at least one element, so with no /set: the workflow
                    // receives a single empty string, while "/set:a=1,b=2" gives "a=1" and "b=2".
                    StartWorkflow(filePath, noSilent, setArgs.Split(','));
                    return;
                }
                else if (!isRun && System.IO.File.Exists(filePath))
                {
                    OpenWorkflowFile(filePath);
                }
            }
        }

        private static void UnregisterFileType()
        {
            try
            {
                Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\AutoSteps.asw", false);
                var extKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Classes\.asw", true);
                // The .asw key is kept and only its default value is blanked, which detaches it
                // from the deleted ProgID.
                if (extKey != null) extKey.SetValue("", "");
            }
            catch { }
        }

        private static void RegisterFileType()
        {
            try
            {
                string exePath = System.Reflection.Assembly.GetExecutingAssembly().Location;
                string dir = System.IO.Path.GetDirectoryName(exePath);
                string iconPath = System.IO.Path.Combine(dir, "AutoSteps_Icon.ico");

                // Nothing is registered when the icon file is not beside the executable.
                if (System.IO.File.Exists(iconPath))
                {
                    var baseKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes\AutoSteps.asw");
                    baseKey.CreateSubKey("DefaultIcon").SetValue("", iconPath);
                    // Both the executable path and %1 are quoted, so a path containing spaces
                    // arrives as one argument and reaches the File.Exists branch of Main.
                    baseKey.CreateSubKey(@"shell\open\command").SetValue("", string.Format("\"{0}\" \"%1\"", exePath));

                    var extKey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\Classes\.asw");
                    extKey.SetValue("", "AutoSteps.asw");
                }
            }
            catch { }
        }
    }
}
