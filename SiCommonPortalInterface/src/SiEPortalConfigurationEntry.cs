namespace SiCommonPortalInterface
{
    /// <summary>
    /// Entry point of the doctor client's configuration.
    /// </summary>
    public enum SiEPortalConfigurationEntry
    {
    }
}
