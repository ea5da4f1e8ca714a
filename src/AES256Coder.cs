/*
 * Turns text into Base64 ciphertext and back. AES256Encrypt encodes the text as UTF-8, encrypts it
 * in CBC mode with a key stretched by getKey, then Base64-encodes the bytes; AES256Decrypt runs
 * the same steps in reverse. Both directions build the cipher the same way, with the same key
 * derivation and the same 16-byte IV, so a string only decrypts with the key string it was
 * encrypted with.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class AES256Coder
{
    public static string AES256Encrypt(string key, string text)
    {
        byte[] srcData = ByteFormString(text);
        byte[] enData = AES_Encrypt(srcData, getKey(key));
        string dataString = base64_EncryptStringFromByte(enData);

        return dataString;
    }

    public static string AES256Decrypt(string key, string text)
    {
        // Invalid Base64 throws FormatException here. A wrong key or altered data usually surfaces
        // as a CryptographicException from AES_Decrypt.
        byte[] enData = base64_DecryptByteFromString(text);
        byte[] deData = AES_Decrypt(enData, getKey(key));
        string dataString = StringFormByte(deData);

        return dataString;
    }

    private static byte[] ByteFormString(string _string)
    {
        return Encoding.UTF8.GetBytes(_string);
    }

    private static string StringFormByte(byte[] _byte)
    {
        return Encoding.UTF8.GetString(_byte);
    }

    private static string base64_EncryptStringFromByte(byte[] _byte)
    {
        return Convert.ToBase64String(_byte);
    }

    private static byte[] base64_DecryptByteFromString(string _string)
    {
        return Convert.FromBase64String(_string);
    }

    /// <summary>
    /// 取得密鑰
    /// </summary>
    /// <param name="key">原可用密鑰</param>
    public static string getKey(string key)
    {
        //密鑰的長度只能是 16 、 24 或 32 ( 對應 128 、 192 和 256 位元 )
        int key_length = key.Length;
        // Pads the key with digits up to the next AES length, or cuts it to 32 characters. Each
        // appended digit is its position mod 10, so "abc" (length 3) gets positions 3 to 15 and
        // becomes "abc3456789012345". A key of exactly 16 or 24 characters still falls into the
        // next branch and is padded to 24 or 32. An empty key becomes "0123456789012345", and a
        // null key throws.
        string rs_key = null;
        if (key_length < 16) {
            for (int i = key_length; i < 16; i++) {
                key = key + (i % 10);
            }
            rs_key = key;
        }
        else if (key_length < 24) {
            for (int i = key_length; i < 24; i++) {
                key = key + (i % 10);
            }
            rs_key = key;
        }
        else if (key_length < 32) {
            for (int i = key_length; i < 32; i++) {
                key = key + (i % 10);
            }
            rs_key = key;
        }
        else {
            rs_key = key.Substring(0, 32);
        }
        return rs_key;
    }

    /// <summary>
    /// 加密
    /// </summary>
    static byte[] AES_Encrypt(byte[] bytesToBeEncrypted, string passwordString)
    {
        byte[] encryptedBytes = null;
        // Here we are preparing ourselves for symmetric encryption
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (RijndaelManaged AES = new RijndaelManaged()) {

                AES.KeySize = 256;                  // 密鑰的大小，以位為單位
                AES.BlockSize = 128;                  // 分組大小，以位為單位
                // Setting Key after KeySize resizes the cipher to the key's byte length, so a
                // 16-byte key runs 128-bit AES. getKey counts characters while this line takes
                // UTF-8 bytes, so the lengths match only when each character encodes to a single
                // byte.
                AES.Key = Encoding.UTF8.GetBytes(passwordString);      // 對稱算法的機密密鑰

                AES.IV = new Byte[16];                 //如果初始值不設16個字, 會觸發錯誤
                // 取得或設定加密演算法的作業模式
                AES.Mode = CipherMode.CBC;          // 資料安全性較佳    
                // 取得或設定加密演算法的填補模式
                AES.Padding = PaddingMode.PKCS7;
                
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, AES.CreateEncryptor(), CryptoStreamMode.Write)) {
                    cryptoStream.Write(bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
                    // Closing writes the final padded block into memoryStream, and ToArray still
                    // works on the closed MemoryStream.
                    cryptoStream.Close();
                }
                encryptedBytes = memoryStream.ToArray();
            }
        }
        return encryptedBytes;
    }

    /// <summary>
    /// 解密
    /// </summary>
    static byte[] AES_Decrypt(byte[] bytesToBeDecrypted, string passwordString)
    {
        // Mirrors AES_Encrypt with a decryptor. Padding is left at its default, PKCS7, which
        // matches the encryptor's setting.
        byte[] decryptedBytes = null;
        // Here we are preparing ourselves for symmetric encryption
        using (MemoryStream memoryStream = new MemoryStream()) {
            using (RijndaelManaged AES = new RijndaelManaged()) {
                AES.KeySize = 256;                  // 密鑰的大小，以位為單位
                AES.BlockSize = 128;                // 分組大小，以位為單位
                AES.Key = Encoding.UTF8.GetBytes(passwordString);      // 對稱算法的機密密鑰
                AES.IV = new Byte[16];                //如果初始值不設16個字, 會觸發錯誤
                // 取得或設定加密演算法的作業模式
                AES.Mode = CipherMode.CBC;          // 資料安全性較佳     
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, AES.CreateDecryptor(), CryptoStreamMode.Write)) {
                    cryptoStream.Write(bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
                    cryptoStream.Close();
                }
                decryptedBytes = memoryStream.ToArray();
            }
        }
        return decryptedBytes;
    }
}
