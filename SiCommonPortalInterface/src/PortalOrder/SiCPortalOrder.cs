namespace SiCommonPortalInterface.PortalOrder
{
    /// <summary>
    /// An order that the host places through the portal client.
    /// </summary>
    public class SiCPortalOrder
    {
    }
}
