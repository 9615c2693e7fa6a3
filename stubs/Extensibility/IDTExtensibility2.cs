// Stand-in for Extensibility.dll: the interface an Office host calls on a COM add-in's Connect class.
using System;
using System.Runtime.InteropServices;

namespace Extensibility
{
    [Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    public interface IDTExtensibility2
    {
        [DispId(1)] void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom);
        [DispId(2)] void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom);
        [DispId(3)] void OnAddInsUpdate(ref Array custom);
        [DispId(4)] void OnStartupComplete(ref Array custom);
        [DispId(5)] void OnBeginShutdown(ref Array custom);
    }

    public enum ext_ConnectMode { ext_cm_AfterStartup = 0, ext_cm_Startup = 1, ext_cm_External = 2, ext_cm_CommandLine = 3, ext_cm_Solution = 4, ext_cm_UISetup = 5 }

    public enum ext_DisconnectMode { ext_dm_HostShutdown = 0, ext_dm_UserClosed = 1, ext_dm_UISetupComplete = 2, ext_dm_SolutionClosed = 3 }
}
