namespace SiCommonPortalInterface
{
    /// <summary>
    /// The host's environment that a portal client is given.
    /// </summary>
    public class SiCPortalEnvironmentData
    {
    }
}
