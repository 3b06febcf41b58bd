/*
 * Encrypts strings with Triple DES into Base64 text and decrypts such text back. Both methods
 * build a fresh provider per call, derive the key the same way from one constant string and use
 * the same fixed 8-byte IV, which matches the Triple DES block size. Only text produced by Encrypt
 * with the same constant can be decrypted. Null or empty input returns an empty string in both
 * directions.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Wellevel.Lib.Helpers
{
    public static class EncryptionHelper
    {
        private static readonly byte[] IV = new byte[] { 240, 3, 45, 29, 0, 76, 173, 59 };
        const string cryptoKey = "CRYPTO_KEY_PLACEHOLDER";

        public static string Encrypt(string s)
        {
            if (s == null || s.Length == 0)
            {
                return string.Empty;
            }

            string result = string.Empty;

            try
            {
                byte[] bytes = Encoding.UTF8.GetBytes(s);

                TripleDESCryptoServiceProvider tripleDESCryptoService = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider md5CryptoService = new MD5CryptoServiceProvider();

                // MD5 yields 16 bytes, which Triple DES accepts as a two-part key, so the constant
                // string maps to a valid key whatever its length.
                tripleDESCryptoService.Key = md5CryptoService.ComputeHash(Encoding.UTF8.GetBytes(cryptoKey));
                tripleDESCryptoService.IV = IV;
                result = Convert.ToBase64String(tripleDESCryptoService.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
            catch
            {
                throw;
            }

            return result;
        }

        public static string Decrypt(string s)
        {
            if (s == null || s.Length == 0)
            {
                return string.Empty;
            }

            string result = string.Empty;

            try
            {
                // Non-Base64 input throws FormatException here, and a wrong key or corrupted data
                // fails in TransformFinalBlock; both propagate to the caller.
                byte[] bytes = Convert.FromBase64String(s);

                TripleDESCryptoServiceProvider tripleDESCryptoService = new TripleDESCryptoServiceProvider();
                MD5CryptoServiceProvider hashMD5Provider = new MD5CryptoServiceProvider();

                tripleDESCryptoService.Key = hashMD5Provider.ComputeHash(Encoding.UTF8.GetBytes(cryptoKey));
                tripleDESCryptoService.IV = IV;
                result = Encoding.UTF8.GetString(tripleDESCryptoService.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
            }
            catch
            {
                throw;
            }

            return result;
        }
    }
}
