/*
 * Checks a file on disk against an expected byte length and MD5 string, and returns an
 * EVerifyResult code.
 */
using System;
using System.IO;
using YooAsset;

public class FileVerify
{
    public enum EVerifyResult
    {
        Exception = -7,
        FileNotExisted = -4,
        FileNotComplete = -3,
        FileOverflow = -2,
        FileCrcError = -1,
        None = 0,
        Succeed = 1,
    }

    public static EVerifyResult Verify(string filePath, long fileSize, string fileMD5)
    {
        try
        {
            if (File.Exists(filePath) == false)
                return EVerifyResult.FileNotExisted;

            long fileLength = FileUtility.GetFileSize(filePath);
            // The size is compared first, so the MD5 hash is computed only when the length matches
            // exactly.
            if (fileLength < fileSize)
                return EVerifyResult.FileNotComplete;
            else if (fileLength > fileSize)
                return EVerifyResult.FileOverflow;
            else
            {
                string md5 = HashUtility.FileMD5(filePath);
                // This is ordinal string equality, so the letter case must match too.
                if (md5 == fileMD5)
                    return EVerifyResult.Succeed;
                else
                    return EVerifyResult.FileCrcError;
            }
        }
        catch (Exception)
        {
            // Any exception, such as an I/O error while reading, becomes this code instead of
            // propagating.
            return EVerifyResult.Exception;
        }
    }
}
