namespace SiCommonPortalInterface
{
    /// <summary>
    /// Result of a case file upload.
    /// </summary>
    public enum SiePortalCaseFileUploadResult
    {
    }
}
