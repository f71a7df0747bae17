using System;
using Ionic.Zip;

/// <summary>
/// Unpacks a downloaded resource archive (DotNetZip).
/// </summary>
public static class ZipHelper
{
    /// <summary>
    /// Extracts every entry of zipPath under destDir, overwriting older files. result gets the file
    /// count, the compression of the archive in percent and the extraction progress; Errors is set
    /// when the archive cannot be read or an entry fails.
    /// </summary>
    public static void Decompress(string zipPath, string destDir, ref ZipResult result)
    {
        try
        {
            using (ZipFile zip = ZipFile.Read(zipPath))
            {
                result.FileCount = zip.Count;
                long packed = 0;
                long unpacked = 0;
                int done = 0;
                foreach (ZipEntry entry in zip)
                {
                    entry.Extract(destDir, ExtractExistingFileAction.OverwriteSilently);
                    packed += entry.CompressedSize;
                    unpacked += entry.UncompressedSize;
                    done++;
                    result.UnZipPercent = done * 100f / zip.Count;
                }
                result.CompressionPercent = unpacked > 0 ? (int)(100 - packed * 100 / unpacked) : 0;
            }
        }
        catch (Exception e)
        {
            UnityEngine.Logger.LogError("Decompress " + zipPath + " failed: " + e.Message);
            result.Errors = true;
        }
    }
}
