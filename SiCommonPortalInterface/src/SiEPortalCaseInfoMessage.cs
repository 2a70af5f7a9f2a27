namespace SiCommonPortalInterface
{
    /// <summary>
    /// Case info requests sent to the host.
    /// </summary>
    public enum SiEPortalCaseInfoMessage
    {
        CloseCase,
        GetCaseInfo
    }
}
