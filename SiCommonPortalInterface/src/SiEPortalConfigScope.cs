namespace SiCommonPortalInterface
{
    /// <summary>
    /// Where a setting is kept: for the whole system or for the user.
    /// </summary>
    public enum SiEPortalConfigScope
    {
        System,
        User
    }
}
