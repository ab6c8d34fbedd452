/*
 * Encrypts and decrypts UTF-8 text with AES in CBC mode and PKCS7 padding, and exchanges the
 * ciphertext as Base64. enc and des turn the static kKey and kInitVector strings into 16-byte
 * arrays. They then pass those arrays to AesEncrypt or AesDecrypt, so both strings are shared
 * state that every call depends on.
 */
using System.Security.Cryptography;
using UnityEngine;

public class LinAES : MonoBehaviour {


    #region 属性

    //与解密上传单词的key 和 向量 一样
    public static string kInitVector = "YOUR_AES_IV";
    //AES加密密钥值
    public static string kKey = "YOUR_AES_KEY";

    #endregion

    // Use this for initialization
    void Start () {

       
    }
	
	// Update is called once per frame
	void Update () {
		
	}







	/// <summary>     
	/// 解密已加密的字符串   调用这个解密：  传入的是服务器返回的密文
	/// </summary>     
	/// <param name="targetStr">字符串</param>     
	/// <returns>解密后字符串</returns>     
	public static string des(string targetStr)    
	{
	     // The key string is right-padded with '0' to 16 characters, UTF-8 encoded, and its first
	     // 16 bytes are copied. A key of "abc" becomes the bytes of "abc0000000000000", and a
	     // longer key is cut to 16 bytes. The padded text always yields at least 16 bytes, so the
	     // copy never runs short.
	     byte[] bytesKeyArr = new byte[16];
	 
	     // 秘钥字节数组赋值  先把string变成字节数组，再copy
	     System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(kKey.PadRight(
	             bytesKeyArr.Length, '0')),
	             bytesKeyArr, bytesKeyArr.Length);
	 
	     // 组合字节数组对象
	     byte[] bytesIVArr = new byte[16];
	 
	     // The vector gets the same pad-then-truncate treatment, giving the 16 bytes that a
	     // 128-bit block needs.
	     System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(kInitVector.PadRight(
	             bytesIVArr.Length, '0')),
	     bytesIVArr, bytesIVArr.Length);
	 
	     return AesDecrypt(targetStr, bytesKeyArr, bytesIVArr);
	}


	/// <summary>     
	/// 加密字符串
	/// </summary>     
	/// <param name="targetStr">字符串</param>     
	/// <returns>加密后字符串</returns>     
	public static string enc(string targetStr)    
	{
		//声明密钥的字节数组对象
		byte[] bytesKeyArr = new byte[16];
	
		// 秘钥字节数组赋值
		System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(kKey.PadRight(
		        bytesKeyArr.Length, '0')),
		        bytesKeyArr, bytesKeyArr.Length);
	
		// 密钥
		string keyHexStr = kKey.PadRight(bytesKeyArr.Length, '0');
	
		// 组合字节数组对象
		byte[] bytesIVArr = new byte[16];
	
		// VIV赋值
		string IVHexStr = kInitVector.PadRight(bytesIVArr.Length, '0');
		System.Array.Copy(System.Text.Encoding.UTF8.GetBytes(kInitVector.PadRight(
		        bytesIVArr.Length, '0')),
		bytesIVArr, bytesIVArr.Length);
	
		// Only the padded strings are logged here, and their length is a character count, which
		// can differ from the byte count when the text is not ASCII.
		Debug.LogError("keyByte.lenght = " + keyHexStr.Length);
		Debug.LogError("vByte.lenght = " + IVHexStr.Length);

		return AesEncrypt(targetStr, bytesKeyArr, bytesIVArr);
	}




    /// <summary>
    /// AES解密算法
    /// </summary>
    /// <param name="encryptedInput"></param>
    /// <param name="key"></param>
    /// <param name="iv"></param>
    /// <returns></returns>
    public static string AesDecrypt(string encryptedInput, byte[] key, byte[] iv)
	{

        // Null or empty ciphertext returns an empty string instead of throwing.
        if (string.IsNullOrEmpty(encryptedInput)) 
			return string.Empty;

		if (key == null || iv == null || key.Length < 1 || iv.Length < 1) 
			throw new System.ArgumentException("Key/Iv is null.");

		RijndaelManaged algorithm = new RijndaelManaged 
		{ 
			Key = key,
			IV = iv,
			KeySize = 256, 
			BlockSize = 128,
			Mode = CipherMode.CBC, 
			Padding = PaddingMode.PKCS7 
		};
		using (RijndaelManaged _algoritm = algorithm) 
		{ 

			// The transform is built from the key and iv arguments directly. Invalid Base64 makes
			// FromBase64String throw a FormatException, and a wrong key or vector usually shows up
			// as a CryptographicException from the padding check.
			using (ICryptoTransform decryptor = _algoritm.CreateDecryptor (key,iv))
			{
				byte[] buffer = System.Convert.FromBase64String (encryptedInput);
				byte[] result = decryptor.TransformFinalBlock (buffer, 0, buffer.Length);
				return System.Text.Encoding.UTF8.GetString (result);
			}
		}
    }



    #region AES加密算法
    public static string AesEncrypt(string rawInput, byte[] key, byte[] iv)
    {

        if (string.IsNullOrEmpty(rawInput)) 
			return string.Empty;
		if (key == null || iv == null || key.Length < 1 || iv.Length < 1) 
			throw new System.ArgumentException("Key/Iv is null.");

		RijndaelManaged algorithm = new RijndaelManaged () 
		{ 
			Key = key,
			IV = iv,
			KeySize = 256,
			BlockSize = 128,
			Mode = CipherMode.CBC, 
			Padding = PaddingMode.PKCS7
		};

		using (RijndaelManaged _algoritm = algorithm) 
		{ 
			using (ICryptoTransform encryptor = _algoritm.CreateEncryptor (key, iv))
			{
				byte[] buffer = System.Text.Encoding.UTF8.GetBytes (rawInput);
				// The output is Base64, so the ciphertext can travel as text and be fed back to
				// des.
				return System.Convert.ToBase64String (encryptor.TransformFinalBlock (buffer, 0, buffer.Length));
			}
		}
	}

	#endregion





}
