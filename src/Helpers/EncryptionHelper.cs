/*
 * Encrypts and decrypts short strings with an RSA key pair held in a named key container. The
 * container name is a fixed prefix plus the given password, so Decrypt succeeds only with the same
 * password on a key store holding that container.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace ZalroLor.Core.Helpers
{
    public class EncryptionHelper
    {
        public static string Encrypt(string password, string toEncrypt)
        {
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);

            CspParameters cspParams = new CspParameters { KeyContainerName = SaltedPassword(password) };

            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(cspParams);
            // Passing false selects PKCS#1 v1.5 padding, which limits input to the key size in
            // bytes minus 11; the output is Base64 so it can be stored as text.
            byte[] encryptedArray = rsaCryptoServiceProvider.Encrypt(toEncryptArray, false);
            return Convert.ToBase64String(encryptedArray);
        }

        private static string SaltedPassword(string password)
        {
            return string.Format("{0}{1}", "<ENCRYPTION_SALT_PLACEHOLDER>", password);
        }

        public static string Decrypt(string password, string toDecrypt)
        {
            CspParameters cspParams = new CspParameters { KeyContainerName = SaltedPassword(password) };

            RSACryptoServiceProvider rsaCryptoServiceProvider = new RSACryptoServiceProvider(cspParams);
            // Throws CryptographicException when the container's key is not the one that encrypted
            // the data.
            byte[] decryptedArray = rsaCryptoServiceProvider.Decrypt(Convert.FromBase64String(toDecrypt), false);
            return Encoding.UTF8.GetString(decryptedArray);
        }
    }
}
