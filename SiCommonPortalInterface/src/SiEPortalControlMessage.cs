namespace SiCommonPortalInterface
{
    /// <summary>
    /// Answer of a client initialization, and the control commands a client sends to the host.
    /// </summary>
    public enum SiEPortalControlMessage
    {
        NoNewVersion,
        NewVersionInstalled,
        Updateinstalled,
        Failed,
        PortalCmdClientClosed,
        PortalCmdClientRestart
    }
}
