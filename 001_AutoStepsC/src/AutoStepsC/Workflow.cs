using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace AutoStepsC
{
    static partial class Program
    {
        // The workflow add-in's client id, braced as RegisterInventorAddIn writes it.
        internal const string AddInClientId = "{1A3F9364-D596-4F3F-A2A3-6147025F7170}";

        // The running CAD application; looked up on first use unless it has been set.
        internal static Inventor.Application InventorApp;

        private static dynamic GetWorkflowAddIn()
        {
            if (InventorApp == null) InventorApp = (Inventor.Application)Marshal.GetActiveObject("Inventor.Application");
            return InventorApp.ApplicationAddIns[AddInClientId].Automation;
        }

        internal static void StartWorkflow(string filePath, bool noSilent, string[] setArgs)
        {
            try
            {
                GetWorkflowAddIn().RunWorkflow(filePath, !noSilent, setArgs);
            }
            catch (Exception ex)
            {
                // A silent run shows nothing, not even its failure.
                if (noSilent) MessageBox.Show(ex.Message);
            }
        }

        internal static void OpenWorkflowFile(string filePath)
        {
            try
            {
                GetWorkflowAddIn().OpenWorkflow(filePath);
                SetForegroundWindow(new IntPtr(InventorApp.MainFrameHWND));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
