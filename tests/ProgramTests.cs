/*
 * Drives Program.Main and SSLConfig against a fresh temporary folder with a small CSV database.
 * The tests check the rewritten setup file, its backup, the persisted Activity flag, error logging
 * and CAN extraction.
 */
using System;
using System.IO;
using can2bpn.Properties;
using Xunit;

namespace can2bpn.Tests
{
    // Each test runs in a temp working folder, where the setup file and the log are plain files
    // named after SSLConfig's Windows paths.
    public class ProgramTests : IDisposable
    {
        const string SetupFile = @"C:\ProgramData\SendSuite Live\SendSuite Live Meter Setup.xml";
        const string BackupFile = @"C:\ProgramData\SendSuite Live\(OLD)SendSuite Live Meter Setup.xml";
        const string LogFile = @"C:\ProgramData\SendSuite Live\can2bpn.txt";
        /// <summary>
        /// Program is expected to read the CAN here as 34567, the part after the hyphen, which
        /// db.csv maps to 9876543.
        /// </summary>
        const string Setup = "<Setup>\n  <MeterComPort>12-34567</MeterComPort>\n</Setup>\n";

        readonly string oldFolder = Directory.GetCurrentDirectory();
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public ProgramTests()
        {
            Directory.SetCurrentDirectory(folder);
            File.WriteAllText("db.csv", "CAN,BPN\n11111,22222\n34567,9876543\n");
            Settings.Default.Activity = "0";
            // An absolute path makes Program's Path.Combine ignore the program folder, so the
            // lookup reads this test's db.csv.
            Settings.Default.Database = Path.Combine(folder, "db.csv");
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(oldFolder);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ConvertsTheCanInTheSetupFileToItsBpn()
        {
            File.WriteAllText(SetupFile, Setup);

            Program.Main(new string[0]);

            Assert.Equal(Setup.Replace("34567", "9876543"), File.ReadAllText(SetupFile));
            // The backup must hold the file as it was before conversion.
            Assert.Equal(Setup, File.ReadAllText(BackupFile));
            // Reload rereads the stored settings, so this proves Settings.Default.Save ran and not
            // just the in-memory change.
            Settings.Default.Reload();
            Assert.Equal("1", Settings.Default.Activity);
        }

        [Fact]
        public void LeavesTheFileAloneOnEachErrorPath()
        {
            // No setup file.
            Program.Main(new string[0]);
            Assert.False(File.Exists(SetupFile));
            Assert.Equal("0", Settings.Default.Activity);

            // CAN not in the database.
            string setup = Setup.Replace("34567", "55555");
            File.WriteAllText(SetupFile, setup);
            // 55555 has no row in db.csv, so Main returns before any save or backup.
            Program.Main(new string[0]);
            Assert.Equal(setup, File.ReadAllText(SetupFile));
            Assert.False(File.Exists(BackupFile));
            Assert.Equal("0", Settings.Default.Activity);

            // Already converted.
            File.WriteAllText(SetupFile, Setup);
            // Main reads this in-memory value, so the early return fires without touching the
            // file.
            Settings.Default.Activity = "1";
            Program.Main(new string[0]);
            Assert.Equal(Setup, File.ReadAllText(SetupFile));
            Assert.False(File.Exists(BackupFile));
        }

        [Fact]
        public void SaveFileWithoutAReadFileLogsTheError()
        {
            SSLConfig sslConfig = new SSLConfig();

            Assert.False(sslConfig.SaveFile("34567", "9876543"));
            // Trim makes a log holding only whitespace fail the check.
            Assert.NotEqual("", File.ReadAllText(LogFile).Trim());
        }

        /// <summary>
        /// The CAN is expected with or without a hyphenated prefix and regardless of indentation.
        /// </summary>
        [Theory]
        [InlineData("<Setup>\n<MeterComPort>7-1234567</MeterComPort>\n</Setup>\n", "1234567")]
        [InlineData("<Setup>\n  <MeterComPort>1234567</MeterComPort>\n</Setup>\n", "1234567")]
        public void GetCanNumberFromFileFindsTheCan(string setup, string can)
        {
            File.WriteAllText(SetupFile, setup);
            SSLConfig sslConfig = new SSLConfig();
            sslConfig.ReadFile();

            Assert.Equal(can, sslConfig.GetCanNumberFromFile());
        }
    }
}
