/*
 * Compresses and expands byte arrays with GZip entirely in memory. Decompress reverses Compress.
 */
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

namespace ZalroLor.Core.Helpers
{
    public class CompressHelper
    {
        public static byte[] Compress(byte[] data)
        {
            using (MemoryStream msOutput = new MemoryStream())
            {
                // leaveOpen is true, so disposing the zip stream writes out the GZip trailer while
                // msOutput stays usable.
                using (GZipStream zip = new GZipStream(msOutput, CompressionMode.Compress, true))
                {
                    zip.Write(data, 0, data.Length);
                }
                // The array is taken only after the zip stream is disposed, so every compressed
                // byte is included.
                return msOutput.ToArray();
            }
        }

        public static byte[] Decompress(byte[] data)
        {
            using (MemoryStream msInput = new MemoryStream())
            {
                msInput.Write(data, 0, data.Length);
                // Rewinds to the start so decompression reads the copied bytes from the beginning.
                msInput.Position = 0;

                using (GZipStream zip = new GZipStream(msInput, CompressionMode.Decompress, true))
                using (MemoryStream msOutput = new MemoryStream())
                {
                    byte[] buffer = new byte[1024]; // 1K
                    // Reads in 1 KB chunks until Read returns 0, appending only count bytes each
                    // time. For example, 2,500 output bytes may arrive as 1024, 1024 and 452.
                    int count = zip.Read(buffer, 0, buffer.Length);
                    while (count > 0)
                    {
                        msOutput.Write(buffer, 0, count);
                        count = zip.Read(buffer, 0, buffer.Length);
                    }
                    zip.Close();
                    return msOutput.ToArray();                        
                }
            }
        }
    }
}
