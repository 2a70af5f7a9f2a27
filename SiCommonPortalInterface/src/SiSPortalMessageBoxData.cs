namespace SiCommonPortalInterface
{
    /// <summary>
    /// A message box that a client asks the host to show. It is a class, not a struct: whoever
    /// shows the box writes the user's answer into eResult of the object it was handed.
    /// </summary>
    public class SiSPortalMessageBoxData
    {
        /// <summary>
        /// The buttons the box offers, or Error for a client-side error.
        /// </summary>
        public enum EPortalMessageBoxType
        {
            OK,
            OkayCancel,
            YesNo,
            YesNoCancel,
            CancelDownload,
            Error
        }

        /// <summary>
        /// The button the user chose.
        /// </summary>
        public enum EPortalMessageBoxResult
        {
            Ok,
            Cancel,
            Yes,
            No
        }

        public EPortalMessageBoxType eType;
        public EPortalMessageBoxResult eResult;
        public string sText;
        public string sCaption;
    }
}
