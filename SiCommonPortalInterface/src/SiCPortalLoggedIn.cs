namespace SiCommonPortalInterface
{
    /// <summary>
    /// A login result as the host receives it.
    /// </summary>
    public class SiCPortalLoggedIn
    {
        public bool bSuccess;
        public string sErrorMessage;
        public string sCredentialsBlob;
    }
}
