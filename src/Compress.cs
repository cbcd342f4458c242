/*
 * Compresses bytes with GZip in memory and decompresses them again. The string methods wrap this
 * by turning text into UTF-8 bytes and turning the compressed bytes into Base64. CompressString
 * goes through CompressData and DecompressString goes through Decompress, so a string only
 * round-trips through that matching pair. Any failure inside the byte methods is rethrown as a
 * plain Exception that carries only the message.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

/// <summary>
/// 数据压缩工具类
/// </summary>
public class Compress
{
    /// <summary>
    /// 字符串压缩
    /// </summary>
    /// <param name="str">待压缩字符串</param>
    /// <returns>压缩后二进制字符串</returns>
    public static string CompressString(string str)
    {
        return Convert.ToBase64String(CompressData(Encoding.UTF8.GetBytes(str)));
    }

    /// <summary>
    /// 字符串解压缩
    /// </summary>
    /// <param name="str">待解压缩字符串</param>
    /// <returns>压缩前字符串</returns>
    public static string DecompressString(string str)
    {
        return Encoding.UTF8.GetString(Decompress(Convert.FromBase64String(str)));
    }

    /// <summary>
    /// 数据压缩
    /// </summary>
    /// <param name="data">待压缩数据</param>
    /// <returns>经过压缩的数据</returns>
    public static byte[] CompressData(byte[] data)
    {
        try
        {
            MemoryStream ms = new MemoryStream();
            // leaveOpen is true, so closing the GZip stream writes its footer but leaves ms open
            // for the read that follows.
            GZipStream compress = new GZipStream(ms, CompressionMode.Compress, true);
            compress.Write(data, 0, data.Length);
            compress.Close();

            // After the close, ms.Length includes the GZip footer, and rewinding to 0 lets the
            // whole compressed body be copied out.
            byte[] buffer = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(buffer, 0, buffer.Length);
            ms.Close();

            return buffer;
        }
        catch (Exception ex)
        {
            // Only the message text is carried over; the original exception type and stack trace
            // are not kept.
            throw new Exception(ex.Message);
        }
    }

    /// <summary>
    /// 数据解压缩
    /// </summary>
    /// <param name="data">待解压缩的数据</param>
    /// <returns>经过解压缩的数据</returns>
    public static byte[] Decompress(byte[] data)
    {
        try
        {
            MemoryStream ms = new MemoryStream(data);

            GZipStream compress = new GZipStream(ms, CompressionMode.Decompress, true);

            MemoryStream msreader = new MemoryStream();
            // The method reads in 4096-byte chunks and stops when Read returns 0 or less, which
            // marks the end of the decompressed data.
            byte[] buffer = new byte[0x1000];
            while (true)
            {
                int readCount = compress.Read(buffer, 0, buffer.Length);
                if (readCount <= 0)
                {
                    break;
                }
                msreader.Write(buffer, 0, readCount);
            }
            compress.Close();
            ms.Close();

            msreader.Position = 0;
            // ToArray returns every byte written, sized to the decompressed length and not to the
            // chunk buffer.
            buffer = msreader.ToArray();
            msreader.Close();
            return buffer;
        }
        catch (Exception ex)
        {
            throw new Exception(ex.Message);
        }
    }
}
