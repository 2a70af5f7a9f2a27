namespace SiCommonPortalInterface
{
    /// <summary>
    /// Answer of a configuration entry point.
    /// </summary>
    public enum SiEPortalConfigurationMessage
    {
        Success,
        Failed
    }
}
