namespace SiCommonPortalInterface
{
    /// <summary>
    /// A step-menu item that a client asks the host to show.
    /// </summary>
    public class SiCPortalStepMenuItem
    {
    }
}
