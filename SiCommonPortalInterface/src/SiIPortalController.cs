using System;
using System.Threading.Tasks;
using SiCommonPortalInterface.PortalOrder;

namespace SiCommonPortalInterface
{
    /// <summary>
    /// The portal controller as a host uses it: it initializes and closes portal clients, places
    /// orders through them and raises what the clients ask of the host. It names no WPF type.
    /// </summary>
    public interface SiIPortalController
    {
        SiEPortalControlMessage Initialize(SiCPortalControlData controlData, SiCPortalEnvironmentData environmentData, object guiContainer);
        SiEPortalCaseStatus OnRequestCurrentCaseStatus();
        Task<SiEPortalOrderMessage> CreateOrderAsync(SiCPortalOrder order);
        Task<bool> DeleteAllClientsAsync(SiCPortalControlData data);

        event Action<SiEPortalControlMessage, string> OnSendControlResponse;
        event Func<SiEPortalVisibilityMode, SiEPortalClientType, Task> RequestVisibility;
        event Action<SiEPortalCaseInfoMessage, string> OnSendCaseInfoResponse;
        event Action<SiSPortalMessageBoxData, Delegate> OnShowMessageBox;
    }
}
