/*
 * Wraps a string in a fixed prefix and suffix, encrypts it with DES in ECB mode under KEY and
 * returns Base64, and reverses that by decrypting Base64, checking for the markers and cutting out
 * the middle. Both directions share KEY, the cipher mode and UTF-8 text, so a change to any of
 * them must be made in both. Separate helpers return uppercase hex MD5 digests of text, raw bytes
 * or a whole file.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace DDZLogic.Addr
{
    public static class FtDes
    {
        private static readonly string KEY = "CHANGEME";
        //解密	
        public static string FtDecode(string strContent)
        {
            // The key comes from ASCII bytes, and DES takes exactly 8 of them; the Key setter
            // throws on any other length.
            byte[] key = Encoding.ASCII.GetBytes(KEY);
            // Throws FormatException when the input is not valid Base64, and nothing in this
            // method catches it.
            byte[] inputByteArray = Convert.FromBase64String(strContent);
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            descsp.Key = key;
            descsp.Mode = CipherMode.ECB;
            descsp.Padding = PaddingMode.PKCS7;

            // A wrong key or broken padding makes TransformFinalBlock throw, rather than this
            // method returning empty.
            byte[] decryptBytes = descsp.CreateDecryptor().TransformFinalBlock(inputByteArray, 0, inputByteArray.Length);
            string decrypted = System.Text.Encoding.UTF8.GetString(decryptBytes);
            int start = decrypted.IndexOf("TALNOTIA~");
            // LastIndexOf still finds the suffix when FtEncode's zero padding bytes follow it in
            // the decrypted text.
            int end = decrypted.LastIndexOf("~POKER201309031548");
            // Returns empty when the prefix is not at position 0, or when the suffix is missing,
            // which leaves end at -1.
            if (start == 0 && end > 6)
            {
                decrypted = decrypted.Substring(6, end - 6);
                return decrypted;
            }
            return string.Empty;
        }
        //加密
        public static string FtEncode(string strContent)
        {
            string a = "TALNOTIA~" + strContent + "~POKER201309031548";
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Padding = PaddingMode.PKCS7;
            des.Mode = CipherMode.ECB;
            byte[] Key = Encoding.ASCII.GetBytes(KEY);
            des.Key = Key;
            byte[] inputByteArray = Encoding.UTF8.GetBytes(a);

            // Rounds up to the next multiple of 8 and always adds at least one byte: 20 bytes
            // become 24, and 24 become 32, with the added bytes left zero.
            byte[] paddingBytes = new Byte[8 * (inputByteArray.Length / 8) + 8];

            for (int i = 0; i < paddingBytes.Length; i++)
            {
                paddingBytes[i] = 0;
            }

            System.Array.Copy(inputByteArray, paddingBytes, inputByteArray.Length);

            // PKCS7 on a buffer that is already a whole number of blocks adds one more 8-byte
            // block, so 24 bytes encrypt to 32, which is 44 Base64 characters.
            string output = Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(paddingBytes, 0, paddingBytes.Length));
            if (output.Equals(""))
            {
                output = "error";
            }
            return output;
        }

        /**
	     * MD5 加密一次
	     * 
	     * @param content
	     *            待加密字符串
	     * @return
	     */
        public static string MD5Encode(string content)
        {
            return MD5EncodeByte(System.Text.Encoding.UTF8.GetBytes(content));
        }

        /**
         * MD5 加密一次
         * 
         * @param content
         *            待加密字符串
         * @return
         */
        public static string MD5EncodeString(string content)
        {
            return MD5EncodeByte(System.Text.Encoding.UTF8.GetBytes(content));
        }

        /**
         * md5加密二进制byte
         * @param content
         * @return
         */
        public static string MD5EncodeByte(byte[] content){
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] md52 = md5.ComputeHash(content);
            string buf = string.Empty;
            for (int i = 0; i < md52.Length; i++)
            {
                // X2 gives two uppercase hex digits per byte, so the 16-byte digest becomes a
                // 32-character string.
                buf += md52[i].ToString("X2");
            }
            return buf;
        }

        /**
         * md5加密二进制文件
         * @param filePath
         * @return
         */
        public static string MD5EncodeFile(string filePath)
        {
            // Reads the whole file into memory before hashing; a missing file makes
            // File.ReadAllBytes throw.
            return MD5EncodeByte(System.IO.File.ReadAllBytes(filePath));
        }
    }
}
