using SiCommonPortalInterface;
using SiCommonPortalInterface.PortalOrder;

namespace SiCommonPortalController
{
    /// <summary>
    /// One entry of the controller's client list: a portal client of one type, with the data it
    /// was initialized with and the order it last started.
    /// </summary>
    public class SiCPortalClientData
    {
        public SiEPortalClientType ClientType { get; set; }
        public string PortalClientId { get; set; }
        public SiIPortalInterface PortalClient { get; set; }
        public SiCPortalControlData ControlData { get; set; }
        public SiCPortalEnvironmentData EnvironmentData { get; set; }
        public object GuiControl { get; set; }
        public SiCPortalOrder Order { get; set; }
        public bool IsInBackground { get; set; }
    }
}
