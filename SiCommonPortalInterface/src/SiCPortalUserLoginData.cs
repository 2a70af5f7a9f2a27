using System;
using System.Text;

namespace SiCommonPortalInterface
{
    /// <summary>
    /// A user's login at the portal, filled in by the client that logged in. Two logins are equal
    /// when all of their values are.
    /// </summary>
    public class SiCPortalUserLoginData
    {
        public bool Success { get; set; }
        public string ErrorMessage { get; set; }
        public string UserName { get; set; }
        public string Token { get; set; }

        /// <summary>
        /// Packs the user name and token into the one string the host stores: the format version,
        /// then each value as Base64 of its UTF-8 bytes, separated by '|'.
        /// </summary>
        public string createCredentialsBlob(int version)
        {
            return string.Join("|", version, toBase64(UserName), toBase64(Token));
        }

        private static string toBase64(string value)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(value ?? ""));
        }

        public override bool Equals(object obj)
        {
            var other = obj as SiCPortalUserLoginData;
            return other != null && Success == other.Success && ErrorMessage == other.ErrorMessage &&
                UserName == other.UserName && Token == other.Token;
        }

        public override int GetHashCode()
        {
            return (UserName ?? "").GetHashCode() ^ (Token ?? "").GetHashCode();
        }
    }
}
