namespace SiCommonPortalInterface
{
    /// <summary>
    /// Answer of a lab profile request.
    /// </summary>
    public enum SiEPortalLabProfileMessage
    {
        Success,
        Failed
    }
}
