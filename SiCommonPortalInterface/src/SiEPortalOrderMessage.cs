namespace SiCommonPortalInterface
{
    /// <summary>
    /// Answer of an order request.
    /// </summary>
    public enum SiEPortalOrderMessage
    {
        Success,
        Failed
    }
}
