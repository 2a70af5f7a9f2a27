namespace SiCommonPortalInterface
{
    /// <summary>
    /// Messages about a received order, sent to the host.
    /// </summary>
    public enum SiEPortalReceiveOrderMessage
    {
        NewCaseDirectory,
        Preview3DModelStart,
        Preview3DModelEnd
    }
}
