using System;
using System.Text;
using System.Security.Cryptography;

namespace DDZ
{

public class Common { 

    /// <summary>
    /// Returns the MD5 as 32 lowercase hex characters. The input is encoded as ASCII, so non-ASCII
    /// characters become '?'.
    /// </summary>
    public static string  GetMD5(string msg)
    {
        // Byte array representation of source string
        StringBuilder sb = new StringBuilder();
        try
        {
            MD5 md5 = MD5.Create();

            byte[] sourceBytes = Encoding.ASCII.GetBytes(msg);

            // Generate hash value(Byte Array) for input data
            byte[] hashBytes = md5.ComputeHash(sourceBytes);

            // Convert hash byte array to string 
            for (int i = 0; i < hashBytes.Length; i++)
            {
                sb.Append(hashBytes[i].ToString("X2"));
            }
        }
        catch (Exception e)
        {
            QDebug.Log(e.Message+"\n" + e.StackTrace);
        }
        return sb.ToString().ToLower();
    }
}
}
