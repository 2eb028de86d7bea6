using System;
using System.Security.Cryptography;
using System.Text;

namespace com.ZenleTo.ESLScore
{
    /// <summary>
    /// Keeps the saved contest site password out of plain sight in the master database: AES with a
    /// fixed program key, Base64 text.
    /// </summary>
    public class SimpleEncryption
    {
        static readonly byte[] key = Encoding.ASCII.GetBytes("ESLScore-Contest-Site-Password!!");
        static readonly byte[] iv = Encoding.ASCII.GetBytes("ESLScore-IV-0001");

        public string Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        public string Decrypt(string encryptedText)
        {
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(key, iv))
            {
                byte[] cipher = Convert.FromBase64String(encryptedText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }
    }
}
