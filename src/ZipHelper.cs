using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// Packs run records for the server: UTF-8 text, GZip, Base64.
/// </summary>
public static class ZipHelper
{
    public static string GetStringByDataset(string text)
    {
        byte[] raw = Encoding.UTF8.GetBytes(text);
        using (MemoryStream output = new MemoryStream())
        {
            using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
            {
                zip.Write(raw, 0, raw.Length);
            }
            // ToArray is called only after the GZipStream is disposed, because the gzip footer is
            // written on dispose.
            return Convert.ToBase64String(output.ToArray());
        }
    }

    public static string GetDatasetByString(string packed)
    {
        // Input that is not Base64 throws FormatException, and data that is not gzip throws
        // InvalidDataException.
        using (MemoryStream input = new MemoryStream(Convert.FromBase64String(packed)))
        using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
        using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }
}
