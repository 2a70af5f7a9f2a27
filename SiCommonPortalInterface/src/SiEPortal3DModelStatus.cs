namespace SiCommonPortalInterface
{
    /// <summary>
    /// State of the 3D model preview; None means no preview.
    /// </summary>
    public enum SiEPortal3DModelStatus
    {
        None,
        Presented
    }
}
