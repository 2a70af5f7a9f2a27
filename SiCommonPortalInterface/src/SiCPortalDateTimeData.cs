namespace SiCommonPortalInterface
{
    /// <summary>
    /// The date and time that the date and time service reports.
    /// </summary>
    public class SiCPortalDateTimeData
    {
    }
}
