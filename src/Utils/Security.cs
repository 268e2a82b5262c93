using System;
using System.Security.Cryptography;
using System.Text;

namespace FenneDor.Utils
{
    /// <summary>
    /// GetMD5Hash gives the password hash the login sends: lowercase hex of the MD5 of the UTF-8
    /// text. Encrypt and Decrypt protect the saved logins (WELSAVOSavedPasswords.xml) and the proxy
    /// password (WELSAVOConnectionInfo.xml): AES-256-CBC under a key made from KEY_TEXT, a fresh
    /// IV in front of the cipher text, all base64. An empty string stays empty.
    /// </summary>
    public static class Security
    {
        private const string KEY_TEXT = "FenneDor WELSAVO stored settings";

        public static string GetMD5Hash(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }

        public static string Encrypt(string text)
        {
            if (text.Length == 0)
            {
                return text;
            }
            using (Aes aes = CreateAes())
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                byte[] data = new byte[aes.IV.Length + cipher.Length];
                aes.IV.CopyTo(data, 0);
                cipher.CopyTo(data, aes.IV.Length);
                return Convert.ToBase64String(data);
            }
        }

        public static string Decrypt(string text)
        {
            if (text.Length == 0)
            {
                return text;
            }
            byte[] data = Convert.FromBase64String(text);
            using (Aes aes = CreateAes())
            {
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, iv, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length));
                }
            }
        }

        private static Aes CreateAes()
        {
            Aes aes = Aes.Create();
            using (SHA256 sha = SHA256.Create())
            {
                aes.Key = sha.ComputeHash(Encoding.UTF8.GetBytes(KEY_TEXT));
            }
            return aes;
        }
    }
}
