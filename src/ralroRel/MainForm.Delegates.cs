using System;
using System.Windows.Forms;
using NativeCode;
using static ralroRel.AnalyzeInfo;

namespace ralroRel
{
    public partial class MainForm : Form
    {
        // Callbacks of the trace library arrive on its threads; these carry them to the UI thread
        // through BeginInvoke, one for each target method.
        private delegate void OnProcessingStartedHander();
        private delegate void OnProcessingEndedHander(Wrapper.TraceResult Result, UInt32 ErrorCode, string ErrorText);
        private delegate void OnProgressUpdateHander(int PercentageCompleted);
        private delegate void InsertAnalyzeMessageHandler(IAnalyzeMessage Message);
        private delegate void InsertInSystemTreeHandler(ISystemInfo RootTag, SystemInfoType Type, ISystemInfo NewTag);
        private delegate void InsertInSystemTreeByTagHandler(ISystemInfo ParentTag, ISystemInfo NewTag);
        private delegate void RemoveChildsFromSystemTreeHandler(SystemInfoType Type);
        private delegate void UpdateSystemViewSelectionHandler();
    }
}
