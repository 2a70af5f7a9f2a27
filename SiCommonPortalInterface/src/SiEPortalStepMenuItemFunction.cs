namespace SiCommonPortalInterface
{
    /// <summary>
    /// Functions of the host's step-menu items.
    /// </summary>
    public enum SiEPortalStepMenuItemFunction
    {
        StartDragObject
    }
}
