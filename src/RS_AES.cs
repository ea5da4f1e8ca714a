/*
 * Encrypts and decrypts strings with AES in CBC mode: text becomes UTF-8 bytes, is encrypted and
 * is returned as Base64, and decryption runs the same steps in reverse. Both directions derive the
 * key through getKey and use the same fixed IV, so a string only decrypts with the key string that
 * encrypted it.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.IO;

//加密方法
public class RS_AES
{
	//加密 返回String==string
	public static string AES_EncryptStringFromString (string text, string key)
	{
		//转字节 
		byte[] _byte = ByteFormString (text);

		byte[] _enByte = AES_Encrypt (_byte, getKey (key));//加密

		string _string = base64_EncryptStringFromByte (_enByte); //base64编码

		return _string;
	}

	//解密 String==String
	public static string AES_DecryptStringFromString (string text, string key)
	{
		//base64解码
		byte[] _byte = base64_DecryptByteFromString (text);
		//解密
		byte[] _deByte = AES_Decrypt (_byte, getKey (key));

		string _string = StringFormByte (_deByte);

		return _string;//返回解密后String
	}
//加密解密 用方法
#region 转化方法 String转Byte等


	//String==>byte
	static byte[] ByteFormString (string _string)
	{
		return System.Text.Encoding.UTF8.GetBytes (_string);
	}


	//byte==>String
	static string StringFormByte (byte[] _byte)
	{
		return System.Text.Encoding.UTF8.GetString (_byte);

	}


	//byte==>base64 String
	static string base64_EncryptStringFromByte (byte[] _byte)
	{
		return System.Convert.ToBase64String (_byte);

	}


	//base64 String==>byte
	static byte[] base64_DecryptByteFromString (string _string)
	{
		return System.Convert.FromBase64String (_string);

	}


	#endregion




	/// <summary>
	/// Pads the key up to the next AES length of 16, 24 or 32 characters by appending each missing
	/// position number modulo 10, or cuts it to 32. E.g. "abc" gains positions 3 through 15 and
	/// becomes "abc3456789012345".
	/// </summary>
	public static string getKey (string key)
	{
	


		int _keyLength = key.Length;
		string _returnKey = null;

		if (_keyLength < 16) {
			for (int ii = _keyLength; ii < 16; ii++) {
				key = key + ii % 10;
			}
			_returnKey = key;
		} else if (_keyLength < 24) {
			for (int ii = _keyLength; ii < 24; ii++) {
				key = key + ii % 10;
			}
			_returnKey = key;
		} else if (_keyLength < 32) {
			for (int ii = _keyLength; ii < 32; ii++) {
				key = key + ii % 10;
			}
			_returnKey = key;
		} else {
			_returnKey = key.Substring (0, 32);

		}
		return _returnKey;
	}

//加密 byte==>返回加密结果byte
	private static byte[] AES_Encrypt (byte[] bytesToBeEncrypted, string passwordString)
	{
		//先定义byte[]用来返回结果
		byte[] encryptedBytes = null;

		using (MemoryStream _memoryStream = new MemoryStream ()) {
			//设置加密 对象参数
			using (RijndaelManaged _RM = new RijndaelManaged()) {
				_RM.KeySize = 256;
				_RM.BlockSize = 128;
							
				// Setting Key also sets the key size to its byte length, so the KeySize of 256
				// above only holds for 32-byte keys. Characters outside ASCII take several UTF-8
				// bytes and can give a length AES rejects.
				_RM.Key = Encoding.UTF8.GetBytes (passwordString);
				_RM.IV = new byte[16]; //iv 长度

				_RM.Mode = CipherMode.CBC;
				_RM.Padding = PaddingMode.PKCS7;//填充方式
						

						
						//每次调用 Write方法时都执行加密
				using (CryptoStream _CS = new CryptoStream(_memoryStream,_RM.CreateEncryptor (),
						CryptoStreamMode.Write)) {
					_CS.Write (bytesToBeEncrypted, 0, bytesToBeEncrypted.Length);
					// Closing the CryptoStream writes the final padded block into the memory
					// stream; reading the array before this would miss that block.
					_CS.Close ();
				}
						
				encryptedBytes = _memoryStream.ToArray ();//先转为byte数组
						
						
						
			}

		}

		return encryptedBytes;//返回byte
	}

	//解密 byte==>返回解密后的byte
	private static byte[] AES_Decrypt (byte[] bytesToBeDecrypted, string passwordString)
	{
		byte[] decryptedBytes = null;

		//用来盛放解密好了的结果
		using (MemoryStream _memoryStream = new MemoryStream()) {
			
			using (RijndaelManaged _RM = new RijndaelManaged()) {
				
				_RM.KeySize = 256;
				_RM.BlockSize = 128;
								
				_RM.Key = Encoding.UTF8.GetBytes (passwordString); 
				//和加密一样
							
				_RM.IV = new byte[16];//向量16
				_RM.Mode =  CipherMode.CBC;//加密方式模式

				// Decryption also writes through a CryptoStream; a wrong key or damaged input can
				// fail the final padding check and throw on close.
				using (CryptoStream _CS = new CryptoStream(_memoryStream, _RM.CreateDecryptor (),
							CryptoStreamMode.Write)) {
						//关联 memoryStream
							
							
					_CS.Write (bytesToBeDecrypted, 0, bytesToBeDecrypted.Length);
							//写入 解密，用设置好的属性
							
					_CS.Close ();
							//关闭链接 并关闭流
				}
							
					decryptedBytes = _memoryStream.ToArray();
						
			}
						
						
			
		}
		return decryptedBytes;//返回 解密后byte
	}
	
}
