// Stand-in for the CAD application, for the tests only: there is no COM here, so these plain
// classes play the running application, its list of add-ins and the workflow add-in's own object.
using System.Collections;
using System.Collections.Generic;

namespace Inventor.Stubs
{
    public class StubApplication : Application
    {
        public StubApplicationAddIns AddIns = new StubApplicationAddIns();

        public ObjectTypeEnum Type { get { return ObjectTypeEnum.kApplicationObject; } }
        public ApplicationAddIns ApplicationAddIns { get { return AddIns; } }
        public int MainFrameHWND { get { return 0x1234; } }
    }

    public class StubApplicationAddIns : ApplicationAddIns
    {
        public Dictionary<string, ApplicationAddIn> ById = new Dictionary<string, ApplicationAddIn>();

        // An unknown client id throws, as the real list does.
        public ApplicationAddIn this[string ClientId] { get { return ById[ClientId]; } }
        public IEnumerator GetEnumerator() { return ById.Values.GetEnumerator(); }
    }

    public class StubApplicationAddIn : ApplicationAddIn
    {
        public WorkflowAddIn Workflows = new WorkflowAddIn();

        public object Automation { get { return Workflows; } }
    }

    // The workflow add-in's Automation object: keeps what it was asked to do.
    public class WorkflowAddIn
    {
        public string RunFile, OpenedFile;
        public bool Silent;
        public string[] SetArgs;

        public void RunWorkflow(string filePath, bool silent, string[] setArgs)
        {
            RunFile = filePath;
            Silent = silent;
            SetArgs = setArgs;
        }

        public void OpenWorkflow(string filePath) { OpenedFile = filePath; }
    }
}
