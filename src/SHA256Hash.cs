/*
 * Computes a file's SHA-256 digest as a lowercase hex string and compares it with an expected
 * hash. It also prints a byte array as uppercase hex to the console.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace can2bpn
{
    class SHA256Hash
    {
        public bool CompareSHA256ToFile(string SHA256Hash, string filePath)
        {
            bool retval = false;

            // The comparison is case-sensitive, so an expected hash written in uppercase hex never
            // matches.
            if (string.Compare(SHA256Hash, GenerateSHA256(filePath)) == 0)
            {
                retval = true;
            }

            return retval;
        }
        public string GenerateSHA256(string filePath)
        {
            // Stays empty when the file does not exist.
            string retval = string.Empty;

            if (File.Exists(filePath))
            {
                FileStream fileStream = null;

                try
                {
                    var SHA256 = SHA256Managed.Create();
                    fileStream = File.OpenRead(filePath);

                    fileStream.Position = 0;
                    byte[] hashValue = SHA256.ComputeHash(fileStream);
                    var stringBuilder = new System.Text.StringBuilder();

                    foreach (byte b in hashValue)
                    {
                        // The "x2" format turns each byte into two lowercase hex digits, so 0x0A
                        // becomes "0a" and a 32-byte digest yields 64 characters.
                        stringBuilder.Append(b.ToString("x2"));
                    }

                    retval = stringBuilder.ToString();
                    return retval;
                }
                catch (Exception) { throw; }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Close();
                    }
                }
            }

            return retval;
        }

        public static void PrintByteArray(byte[] array)
        {
            for (int i = 0; i < array.Length; i++)
            {
                Console.Write(string.Format("{0:X2}", array[i]));
                // A space follows every fourth byte, so eight bytes print as "0A0B0C0D 0E0F1011 ".
                if ((i % 4) == 3) Console.Write(" ");
            }
            Console.WriteLine();
        }
    }
}
