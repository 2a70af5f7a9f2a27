namespace SiCommonPortalInterface
{
    /// <summary>
    /// Messages of the date and time service.
    /// </summary>
    public enum SiEPortalDateTimeMessage
    {
    }
}
