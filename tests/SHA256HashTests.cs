/*
 * Checks that SHA256Hash hashes a file to lowercase hex and compares a hash to a file's current
 * content. It also checks that a missing file gives an empty string and that bytes print as
 * grouped hex.
 */
using System;
using System.IO;
using Xunit;

// Program and PrintByteArray share the console, and Program the working folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace can2bpn.Tests
{
    public class SHA256HashTests
    {
        // SHA-256 of "abc"
        const string AbcHash = "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad";

        [Fact]
        public void HashesAFileAndComparesAHashToIt()
        {
            string file = Path.GetTempFileName();
            string other = Path.GetTempFileName();
            File.WriteAllText(file, "abc");
            File.WriteAllText(other, "abd");
            SHA256Hash sha256 = new SHA256Hash();

            Assert.Equal(AbcHash, sha256.GenerateSHA256(file));
            Assert.True(sha256.CompareSHA256ToFile(AbcHash, file));
            Assert.False(sha256.CompareSHA256ToFile(sha256.GenerateSHA256(other), file));
            // Comparison is expected to be case-sensitive, since the uppercase form of the correct
            // hash does not match.
            Assert.False(sha256.CompareSHA256ToFile(AbcHash.ToUpper(), file));

            File.Delete(file);
            File.Delete(other);
            // A missing file gives an empty string rather than an exception.
            Assert.Equal("", sha256.GenerateSHA256(file));
        }

        [Fact]
        public void PrintsBytesAsHexInGroupsOfFour()
        {
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(output);
            try
            {
                SHA256Hash.PrintByteArray(new byte[] { 0x01, 0xAB, 0x0F, 0xFF, 0x10 });
            }
            finally
            {
                // Restoring in finally keeps a throwing call from leaving the console redirected
                // for later tests.
                Console.SetOut(console);
            }

            // Each byte becomes two uppercase hex digits, with a space after every fourth byte, so
            // five bytes give 01AB0FFF and then 10.
            Assert.Equal("01AB0FFF 10" + Environment.NewLine, output.ToString());
        }
    }
}
