/*
 * Encrypts and decrypts byte arrays with the symmetric algorithm T, using one key and IV kept in
 * static fields that every caller of the same T shares. The static constructor derives both with
 * Rfc2898DeriveBytes (PBKDF2) from the program's names, using a purpose string as salt and 1000
 * iterations. SetKey replaces the key for all later calls, and ResetKey and ResetIV restore the
 * derived values, so callers reset them before each use. The Base64 and ASCII helpers wrap the
 * byte methods for storage as text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace mireTec.Shared.LicenseManagement
{
    /// <summary>
    /// Symmetric encryption with one key and IV at a time (per algorithm), as the licence classes
    /// use it: reset both to the program's own defaults, then encrypt or decrypt. The defaults are
    /// made from this program's names and protect only what this program stores itself (the
    /// encrypted rows of LicenseManager).
    /// </summary>
    public static class Crypto<T> where T : SymmetricAlgorithm, new()
    {
        /// <summary>
        /// Each closed type such as Crypto&lt;RijndaelManaged&gt; has its own pair of fields, and a
        /// change made by one caller affects the next call from any other.
        /// </summary>
        private static byte[] _key;
        private static byte[] _iv;

        static Crypto()
        {
            ResetKey();
            ResetIV();
        }

        public static void SetKey(byte[] key)
        {
            _key = key;
        }

        public static void ResetKey()
        {
            using (T algorithm = new T())
            {
                // KeySize is given in bits, so a key size of 256 bits yields a 32-byte key from
                // Derive.
                _key = Derive("Crypto.Key", algorithm.KeySize);
            }
        }

        public static void ResetIV()
        {
            using (T algorithm = new T())
            {
                // The IV must be one block long, so its size comes from BlockSize rather than from
                // KeySize.
                _iv = Derive("Crypto.IV", algorithm.BlockSize);
            }
        }

        public static byte[] EncryptBytes(byte[] data)
        {
            using (T algorithm = new T())
            using (ICryptoTransform transform = algorithm.CreateEncryptor(_key, _iv))
            {
                return Transform(transform, data);
            }
        }

        public static byte[] DecryptBytes(byte[] data)
        {
            // Nothing encrypted decrypts to nothing.
            if (data.Length == 0)
            {
                return data;
            }

            using (T algorithm = new T())
            using (ICryptoTransform transform = algorithm.CreateDecryptor(_key, _iv))
            {
                return Transform(transform, data);
            }
        }

        public static string EncryptToBase64String(byte[] data)
        {
            return Convert.ToBase64String(EncryptBytes(data));
        }

        public static byte[] DecryptFromBase64String(string data)
        {
            return DecryptBytes(Convert.FromBase64String(data));
        }

        public static byte[] AsciiToBytes(string value)
        {
            return Encoding.ASCII.GetBytes(value);
        }

        public static string BytesToAscii(byte[] value)
        {
            return Encoding.ASCII.GetString(value);
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var stream = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    stream.Write(data, 0, data.Length);
                }

                return output.ToArray();
            }
        }

        private static byte[] Derive(string purpose, int bits)
        {
            using (var bytes = new Rfc2898DeriveBytes(Constants.CompanyName + Constants.ApplicationName, Encoding.ASCII.GetBytes(purpose), 1000))
            {
                // This converts bits to bytes, so a value of 128 bits asks for 16 bytes.
                return bytes.GetBytes(bits / 8);
            }
        }
    }
}
