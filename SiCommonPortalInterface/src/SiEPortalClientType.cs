namespace SiCommonPortalInterface
{
    /// <summary>
    /// The kinds of portal client; the controller keeps at most one of each.
    /// </summary>
    public enum SiEPortalClientType
    {
        CaseInfoClient,
        DateTimeClient,
        InLabClient,
        PortalClient,
        DoctorClient,
        ChatClient,
        LabProfileServiceClient
    }
}
