/*
 * Runs a one-time conversion. It stops at once when the saved Activity setting is "1". Otherwise
 * it reads the setup file through SSLConfig, looks up the file's CAN in a comma-separated
 * database, and saves the file with that number replaced. It records Activity "1" only when the
 * save reports success and the file's SHA-256 has changed. SSLConfig status events are echoed to
 * the console.
 */
using System;
using System.IO;
using can2bpn.Properties;

namespace can2bpn
{
    /// <summary>
    /// Replaces the account number (CAN) in the meter setup file with its partner number (BPN)
    /// from the database, once.
    /// </summary>
    static class Program
    {
        public static void Main(string[] args)
        {
            if (Settings.Default.Activity == "1")
            {
                Console.WriteLine("CAN Number already converted to BPN");
                return;
            }

            SSLConfig sslConfig = new SSLConfig();
            sslConfig.SSLConfigStatus += (sender, e) => Console.WriteLine(e.Message);

            if (sslConfig.ReadFile() != true)
            {
                Console.WriteLine(sslConfig.FilePath + " Not Found");
                return;
            }

            string can = sslConfig.GetCanNumberFromFile();
            string bpn = GetBpnFromDatabase(can);

            if (bpn == null)
            {
                Console.WriteLine("CAN " + can + " Not Found in Database");
                return;
            }

            // The hash is taken before SaveFile so the check below can tell whether the file's
            // content actually changed.
            SHA256Hash sha256 = new SHA256Hash();
            string hash = sha256.GenerateSHA256(sslConfig.FilePath);

            // Both parts must hold, so a save that reports success but leaves the hash unchanged
            // still counts as failure; && skips the hash check when the save fails.
            if (sslConfig.SaveFile(can, bpn) && sha256.CompareSHA256ToFile(hash, sslConfig.FilePath) != true)
            {
                Settings.Default.Activity = "1";
                Settings.Default.Save();
                Console.WriteLine("CAN " + can + " changed to BPN " + bpn);
            }
            else
            {
                Console.WriteLine(@"Conversion Failed, see C:\ProgramData\SendSuite Live\can2bpn.txt");
            }
        }

        // The database holds "CAN,BPN" lines; a relative path is taken from the program's folder.
        private static string GetBpnFromDatabase(string can)
        {
            string database = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.Default.Database);

            if (can != string.Empty && File.Exists(database))
            {
                foreach (string each_line in File.ReadAllLines(database))
                {
                    string[] fields = each_line.Split(',');
                    // The first matching line wins, and a line without a comma is skipped. For
                    // example, "34567,9876543" gives "9876543" for CAN "34567", while the header
                    // "CAN,BPN" matches only a CAN of "CAN".
                    if (fields.Length > 1 && fields[0] == can)
                    {
                        return fields[1];
                    }
                }
            }

            return null;
        }
    }
}
