namespace SiCommonPortalInterface
{
    /// <summary>
    /// A client's work indicator, shown by the host's step menu.
    /// </summary>
    public class SiCPortalWorkIndicatorMsgData
    {
    }
}
