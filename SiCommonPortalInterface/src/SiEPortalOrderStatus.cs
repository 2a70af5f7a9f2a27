namespace SiCommonPortalInterface
{
    /// <summary>
    /// Status of the current order.
    /// </summary>
    public enum SiEPortalOrderStatus
    {
        OrderReceived
    }
}
