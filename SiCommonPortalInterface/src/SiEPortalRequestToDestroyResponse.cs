namespace SiCommonPortalInterface
{
    /// <summary>
    /// A client's answer when asked to close: now, or only after the user agrees to cancel its work.
    /// </summary>
    public enum SiEPortalRequestToDestroyResponse
    {
        ClosingNowPossible,
        CloseDataDownload,
        CloseDataUpload,
        CloseDownloadUpload,
        CloseUploadDownload,
        CloseWebShop
    }
}
