namespace SiCommonPortalInterface
{
    /// <summary>
    /// Answer of a chat entry point.
    /// </summary>
    public enum SiEPortalChatMessage
    {
        Success,
        Failed
    }
}
