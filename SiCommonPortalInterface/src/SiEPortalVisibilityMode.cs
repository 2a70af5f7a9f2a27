namespace SiCommonPortalInterface
{
    /// <summary>
    /// Window state that a client asks the host for.
    /// </summary>
    public enum SiEPortalVisibilityMode
    {
        Minimized,
        Maximized
    }
}
