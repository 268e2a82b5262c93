using System.IO;
using FenneDor.Globals;

namespace FenneDor.Utils
{
    /// <summary>
    /// File helpers. The client ID belongs to the installation and is needed before anyone has
    /// logged in, so it is kept as plain text in the file WELSAVO_CLIENT_ID directly in the
    /// application folder (Paths.GetApplicationBasePath).
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Returns the stored client ID, or "" when none is stored yet.
        /// </summary>
        public static string GetClientID()
        {
            string path = WELSAVOConstants.Paths.GetApplicationBasePath(WELSAVOConstants.Paths.WELSAVO_CLIENT_ID);
            return File.Exists(path) ? GetFileContent(path).Trim() : "";
        }

        public static void StoreClientID(string clientID)
        {
            File.WriteAllText(WELSAVOConstants.Paths.GetApplicationBasePath(WELSAVOConstants.Paths.WELSAVO_CLIENT_ID), clientID);
        }

        public static string GetFileContent(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
