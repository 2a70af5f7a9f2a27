// Stand-in for the host application's SiControls.Manager.SiCLanguageManager (not part of this
// project): the host's translations are not here.
namespace SiControls.Manager
{
    /// <summary>
    /// Answers the default text of a string id, or the id where the default is empty.
    /// </summary>
    public static class SiCLanguageManager
    {
        public static string TranslateString(string id, string defaultText)
        {
            return string.IsNullOrEmpty(defaultText) ? id : defaultText;
        }
    }
}
