namespace SiCommonPortalInterface
{
    /// <summary>
    /// Whether the host has a case open.
    /// </summary>
    public enum SiEPortalCaseStatus
    {
        Closed,
        Opened
    }
}
