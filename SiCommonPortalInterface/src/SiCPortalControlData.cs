namespace SiCommonPortalInterface
{
    /// <summary>
    /// What the host tells a portal client when it initializes it: the product, the client's mode
    /// and where its assembly lies, and the id the host knows the client by.
    /// </summary>
    public class SiCPortalControlData
    {
        /// <summary>
        /// The portal client's modes; each selects one client type.
        /// </summary>
        public enum SiEPortalClientModus
        {
            CaseInfo,
            DateTimeService,
            Doctor,
            PortalClient,
            Practice,
            Chat,
            LabProfileService
        }

        /// <summary>
        /// The host product's name and version.
        /// </summary>
        public struct SiSPortalComProductInfo
        {
            public string m_sProduct;
            public string m_sVersion;
        }

        /// <summary>
        /// The client's mode, the folder that holds its assembly, and whether it may update itself.
        /// </summary>
        public struct SiSPortalGuiConfigurationInfo
        {
            public SiEPortalClientModus m_ePortalClientModus;
            public string m_sDownloadFolderAssembly;
            public bool m_bUpdateForbidden;
        }

        public SiSPortalComProductInfo m_infoProduct;
        public SiSPortalGuiConfigurationInfo m_infoConfigGui;
        public string m_sPortalClientId;
    }
}
