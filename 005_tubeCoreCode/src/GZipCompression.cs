/*
 * Compresses or decompresses between streams with GZipStream, copying through CompressionPump in 4
 * KB chunks. Disposing the GZipStream at the end of each using block also closes the wrapped
 * destination or source stream.
 */
using System.IO;
using System.IO.Compression;

namespace tubeCore.Code
{
    public class GZipCompression
    {
        public static void Compress(Stream source, Stream destination)
        {
            using (GZipStream zipper =
                new GZipStream(destination, CompressionMode.Compress))
            {

                CompressionPump(source, zipper);
            }
        }
        public static void Decompress(Stream source, Stream destination)
        {
            using (GZipStream zipper =
                new GZipStream(source, CompressionMode.Decompress))
            {

                CompressionPump(zipper, destination);
            }
        }

        /// <summary>
        /// Copies until Read returns 0; neither stream is flushed or closed here.
        /// </summary>
        public static void CompressionPump(Stream input, Stream output)
        {
            byte[] bytes = new byte[4096];
            int n;
            while ((n = input.Read(bytes, 0, bytes.Length)) != 0)
            {
                output.Write(bytes, 0, n);
            }
        }

    }
}
