/*
 * Produces lowercase hex MD5 digests of UTF-8 strings, and builds request checksums from a fixed
 * app-name prefix, the page name, the data and a random salt. The salt is itself the MD5 hex of
 * random numbers.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class MD5Hash
{
	private static string appName = "SuperstarStory";
	
	public static string get (byte[] bytes)
	{
        var md5 = new MD5CryptoServiceProvider ();
        byte[] retVal = md5.ComputeHash (bytes);
        string hashedString = string.Empty;
		
		for(int i = 0;i < retVal.Length;i++) 
		{
			// Each byte becomes two hex digits, so 16 digest bytes give 32 characters.
			hashedString += Convert.ToString(retVal[i],16).PadLeft(2,'0');
		}
		return hashedString.PadLeft(32,'0');
	}
	
	public static string GetWithString(string stringToHash)
	{
		UTF8Encoding textEncoder = new UTF8Encoding ();
		byte[] bytes = textEncoder.GetBytes (stringToHash);
		return get (bytes);
	}
	
	public static string GetServerCheckSumWithString(string serverPage, string data)
	{
		var md5 = RandomNumberMD5();
		
		string unHashedString;
		
		if(data == null)
		{
			unHashedString = appName + serverPage + md5;
		}else
		{
			unHashedString = appName + data + serverPage + md5;
		}
		
		// The result is 64 hex characters: the hash of the combined string followed by the salt in
		// plain form. When data is null, the data part is left out of the hashed string.
		var checkSum = GetWithString(unHashedString) + md5;
		return checkSum;
		
	}
	
	private static string RandomNumberMD5()
	{
		string randomString = string.Empty;
		var random = new RNGCryptoServiceProvider();
		byte[] buffer = new byte[4];
		
		for(int i = 0; i < 10;i++)
		{
			random.GetBytes(buffer);
			// Masking with int.MaxValue clears the sign bit, so each value appended is a
			// non-negative decimal number.
			randomString += BitConverter.ToInt32(buffer, 0) & int.MaxValue;
		}
		return GetWithString(randomString);
		
	}
}
