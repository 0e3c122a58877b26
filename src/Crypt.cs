/*
 * Converts strings to and from Base64 text encrypted with Rijndael under a fixed 32-byte key, in
 * ECB mode with PKCS7 padding. ContestData uses Decrypt on the saved contest file. Either method
 * returns null for an empty string.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public static class Crypt
{
    public static string Encrypt(string toEncrypt)
    {
        if (toEncrypt != string.Empty)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            // The 32 characters become a 32-byte (256-bit) key; both methods build it the same
            // way, which is what lets the output round-trip.
            byte[] keyArray = encoding.GetBytes("12345678901234567890123456789012");
            byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            // ECB takes no IV, so the key alone is enough to decrypt the text later.
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateEncryptor();
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
        else
        {
            return null;
        }
    }

    public static string Decrypt(string toDecrypt)
    {
        if (toDecrypt != string.Empty)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] keyArray = encoding.GetBytes("12345678901234567890123456789012");
            byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
            RijndaelManaged rDel = new RijndaelManaged();
            rDel.Key = keyArray;
            rDel.Mode = CipherMode.ECB;
            rDel.Padding = PaddingMode.PKCS7;
            ICryptoTransform cTransform = rDel.CreateDecryptor();
            // The input must be valid Base64 covering whole 16-byte blocks, or FromBase64String or
            // TransformFinalBlock throws.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return Encoding.UTF8.GetString(resultArray);
        }
        else
        {
            return null;
        }
    }
}
