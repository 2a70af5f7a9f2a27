namespace SiCommonPortalInterface
{
    /// <summary>
    /// Entry point of the chat client.
    /// </summary>
    public enum SiEPortalChatEntry
    {
    }
}
