/*
 * Online control of resources. Every member except ShowCommunicationSettingsDialog takes the
 * resource ContentNode first and acts on that resource alone. The members cover connection setup,
 * state queries, execution control, editor online support, breakpoints, and service initialization
 * from an image file.
 */
namespace Syritia.ToolMediatorSupport
{
    using System.IO;
    using System.Net;

    using Syritia.Components;
    using Syritia.Online.Services;
    using Syritia.Project;
    using Syritia.UIFramework;

    public interface IOnlineHelperService
    {
        /// <summary>
        /// This is the only member without a resource node; it takes the current IP address as a
        /// string.
        /// </summary>
        CommunicationSettingsDialogResult ShowCommunicationSettingsDialog(string currentIPAddress);

        /// <summary>
        /// There are three overloads: a single parameter string, an IPAddress alone, or an
        /// IPAddress with port, timeout and a communication DLL name.
        /// </summary>
        void SetCommunicationParameters(ContentNode resourceNode, string communicationParameters);

        void SetCommunicationParameters(ContentNode resourceNode, IPAddress ipAddress);

        void SetCommunicationParameters(ContentNode resourceNode, IPAddress ipAddress, int port, int timeout, string communicationDll);

        void SetMessageLog(ContentNode resourceNode, IMessageLog2 messageLog);

        bool IsDebugging(ContentNode resourceNode);

        void SetDebugging(ContentNode resourceNode, bool isEnabled);

        /// <summary>
        /// Each state query returns a plain bool for one resource; GetPlcState below returns a
        /// combined DeviceState.
        /// </summary>
        bool IsConnected(ContentNode resourceNode);

        bool IsRunning(ContentNode resourceNode);

        bool IsHalt(ContentNode resourceNode);

        bool IsStopped(ContentNode resourceNode);

        bool IsDownloaded(ContentNode resourceNode);

        bool IsHotStartPossible(ContentNode resourceNode);

        bool IsSimulationMode(ContentNode resourceNode);

        void SetSimulationMode(ContentNode resourceNode, bool isEnabled);

        bool Connect(ContentNode resourceNode);

        bool Disconnect(ContentNode resourceNode);

        /// <summary>
        /// Download and UploadFile both report through an IProgress; UploadFile reads its content
        /// from the given Stream.
        /// </summary>
        bool Download(ContentNode resourceNode, string imageFileName, IProgress progress);

        bool UploadFile(ContentNode resourceNode, string sourceFileName, Stream stream, IProgress progress);

        /// <summary>
        /// Cold, warm and hot start; IsHotStartPossible above is the query paired with HotStart.
        /// </summary>
        bool ColdStart(ContentNode resourceNode);

        bool WarmStart(ContentNode resourceNode);

        bool HotStart(ContentNode resourceNode);

        bool StopExecution(ContentNode resourceNode);

        bool Reset(ContentNode resourceNode);

        /// <summary>
        /// The stepping calls return void, unlike the start, stop, reset and continue calls, which
        /// return bool.
        /// </summary>
        void StepInto(ContentNode resourceNode);

        void StepOver(ContentNode resourceNode);

        void StepOut(ContentNode resourceNode);

        bool ContinueExecution(ContentNode resourceNode);

        void InitEditorOnline(ContentNode resourceNode, IEditorFrame2 editorFrame);

        /// <summary>
        /// Editor online support works with an IEditorFrame2 and instance path strings, with the
        /// window passed as IFrameworkWindow2.
        /// </summary>
        string GetInitialInstancePathForEditor(ContentNode resourceNode, IFrameworkWindow2 frameworkWindow);

        void SetInstancePathsForCurrentEditor(ContentNode resourceNode, string instancePath);

        DeviceState GetPlcState(ContentNode resourceNode);

        bool EnsurePlcRunning(ContentNode resourceNode);

        /// <summary>
        /// The returned context exposes DebuggingModeChange, whose arguments carry a resource
        /// ContentNode.
        /// </summary>
        ICommunicationContext GetCommunicationContext(ContentNode resourceNode);

        void ResetAllBreakpoints(ContentNode resourceNode);

        void DisableAllBreakpoints(ContentNode resourceNode);

        bool BreakpointsSupported(ContentNode resourceNode);

        bool AreBreakpointsSet(ContentNode resourceNode);

        /// <summary>
        /// Takes an image file name, as Download does.
        /// </summary>
        void InitializeServices(ContentNode resourceNode, string imageFileName);
    }
}
