namespace SiCommonPortalInterface
{
    /// <summary>
    /// The case the host has open.
    /// </summary>
    public class SiCPortalCaseInfoData
    {
        public string Ordernumber { get; set; }
    }
}
