// Stand-in for the host application's SiControls.Diagnostics.SiELogLevel (not part of this
// project): the levels that the stand-in SiCLogger writes.
namespace SiControls.Diagnostics
{
    /// <summary>
    /// Log levels: debug, info, warning, error, fatal.
    /// </summary>
    public enum SiELogLevel
    {
        d,
        i,
        w,
        e,
        f
    }
}
