/*
 * Symmetric string encryption using TripleDES in ECB mode with PKCS7 padding, with Base64 text as
 * the cipher form. Both methods build the key from the same fixed string, either as the 16-byte
 * MD5 hash of its UTF-8 bytes or as those bytes directly. Decrypt therefore recovers the text only
 * when called with the same useHashing flag that Encrypt used.
 */
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;

namespace TalraRio
{
    public static class ITCrypto
    {
        public static string Encrypt(string toEncrypt, bool useHashing)
        {
            byte[] keyArray;
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(toEncrypt);

            string key = "<ENCRYPTION_KEY>";
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
                keyArray = System.Text.Encoding.UTF8.GetBytes(key);
            
            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            // Without hashing, the key string's UTF-8 bytes must number 16 or 24, or this
            // assignment throws CryptographicException.
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            // PKCS7 pads to whole 8-byte blocks. For example, 5 input bytes give 8 cipher bytes
            // (12 Base64 characters), and 8 input bytes give 16 cipher bytes (24 characters).
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            string encrypted = Convert.ToBase64String(resultArray, 0, resultArray.Length);

            return encrypted;
        }

        public static string Decrypt(string cipherString, bool useHashing)
        {
            byte[] keyArray;
            // Input that is not valid Base64 throws FormatException here. A mismatched flag or
            // altered text usually fails later at padding removal with CryptographicException.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            string key = "<ENCRYPTION_KEY>";
            if (useHashing)
            {
                MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                keyArray = hashmd5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(key));
                hashmd5.Clear();
            }
            else
                keyArray = System.Text.Encoding.UTF8.GetBytes(key);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.Mode = CipherMode.ECB;
            tdes.Padding = PaddingMode.PKCS7;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();
            return System.Text.Encoding.UTF8.GetString(resultArray);
        }

    }
}
