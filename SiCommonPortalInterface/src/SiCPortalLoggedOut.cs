namespace SiCommonPortalInterface
{
    /// <summary>
    /// A logout result as the host receives it.
    /// </summary>
    public class SiCPortalLoggedOut
    {
        public bool bSuccess;
    }
}
