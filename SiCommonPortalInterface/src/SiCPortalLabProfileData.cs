namespace SiCommonPortalInterface
{
    /// <summary>
    /// The lab profile that a client reports.
    /// </summary>
    public class SiCPortalLabProfileData
    {
    }
}
