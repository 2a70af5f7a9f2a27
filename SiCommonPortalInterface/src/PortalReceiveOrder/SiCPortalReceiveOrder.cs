namespace SiCommonPortalInterface.PortalReceiveOrder
{
    /// <summary>
    /// An order received from the portal, with the 3D model preview it asks for.
    /// </summary>
    public class SiCPortalReceiveOrder
    {
        public SiEPortal3DModelStatus m_eOrderRequest;
    }
}
