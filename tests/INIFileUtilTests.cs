using System;
using System.IO;
using Xunit;

namespace SYDERO
{
    public class INIFileUtilTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// The paths are static, so each test points them into its own random folder.
        /// </summary>
        public INIFileUtilTests()
        {
            Directory.CreateDirectory(folder);
            INIFileUtil.path = Path.Combine(folder, "protservice.ini");
            INIFileUtil.confpath = Path.Combine(folder, "test3050.ini");
            INIFileUtil.ifWriteLogOfPingAndSNMP = false;
        }

        public void Dispose()
        {
            // Reset the static flag so it cannot leak into the next test.
            INIFileUtil.ifWriteLogOfPingAndSNMP = false;
            Directory.Delete(folder, true);
        }

        [Fact]
        public void DeviceListIsKeptOnlyInTheIniBesideTheAssembly()
        {
            // The device list goes only to this file beside the assembly, not to path; without it
            // writes are dropped.
            string ini = Path.Combine(Path.GetDirectoryName(typeof(INIFileUtil).Assembly.Location), "GB1403Series_udpr.ini");
            File.Delete(ini);
            INIFileUtil.IniWriteSNMPDev("dropped");
            Assert.Equal("", INIFileUtil.IniReadSNMPDev());

            File.WriteAllText(ini, "");
            try
            {
                INIFileUtil.IniWriteSNMPDev("printer-1");
                INIFileUtil.IniWriteSNMPDev("printer-1,printer-2");
                Assert.Equal("printer-1,printer-2", INIFileUtil.IniReadSNMPDev());
            }
            finally
            {
                File.Delete(ini);
            }
        }

        [Fact]
        public void ScanFlagIsKeptUnderProgramFiles()
        {
            INIFileUtil.IniWriteSNMPDevIfOver("1");
            Assert.Equal("", INIFileUtil.IniReadSNMPDevIfOver());

            // The scan flag needs this rooted file; without it the write is dropped and the read
            // is empty.
            Directory.CreateDirectory("/TOEC/OEP3050DN");
            File.WriteAllText("/TOEC/OEP3050DN/SYDALIA_NET_Param.ini", "");
            try
            {
                INIFileUtil.IniWriteSNMPDevIfOver("1");
                Assert.Equal("1", INIFileUtil.IniReadSNMPDevIfOver());
            }
            finally
            {
                Directory.Delete("/TOEC", true);
            }
        }

        [Fact]
        public void LogSettingsAreKeptOnlyWhileTheFlagIsOn()
        {
            INIFileUtil.IniWriteConfValue("Log", "Level", "3");
            Assert.False(File.Exists(INIFileUtil.confpath));

            INIFileUtil.ifWriteLogOfPingAndSNMP = true;
            INIFileUtil.IniWriteConfValue("Log", "Level", "3");
            Assert.Equal("3", INIFileUtil.IniReadConfValue("Log", "Level"));

            INIFileUtil.ifWriteLogOfPingAndSNMP = false;
            // With the flag off, reads return empty though the file still holds the value.
            Assert.Equal("", INIFileUtil.IniReadConfValue("Log", "Level"));
        }

        [Fact]
        public void WritesAddKeysToTheirOwnSection()
        {
            INIFileUtil.ifWriteLogOfPingAndSNMP = true;
            File.WriteAllText(INIFileUtil.confpath, "[A]\nx=1\n\n[B]\ny=2");
            INIFileUtil.IniWriteConfValue("A", "z", "3");
            INIFileUtil.IniWriteConfValue("B", "w", "4");
            INIFileUtil.IniWriteConfValue("C", "v", "5");
            Assert.Equal("3", INIFileUtil.IniReadConfValue("A", "z"));
            Assert.Equal("2", INIFileUtil.IniReadConfValue("B", "y"));
            Assert.Equal("4", INIFileUtil.IniReadConfValue("B", "w"));
            Assert.Equal("5", INIFileUtil.IniReadConfValue("C", "v"));
        }

        [Fact]
        public void ServiceSettingsReadAsWindowsReadsThem()
        {
            Assert.Equal("", INIFileUtil.IniReadServValue("Serv", "Port"));

            // Mixed line endings, section case and spaces around the key must not stop a match.
            File.WriteAllText(INIFileUtil.path, "[Other]\nPort=1\n[Serv]\r\n port = 8080 \r\nLong=" + new string('x', 3000) + "\r\n");
            Assert.Equal("8080", INIFileUtil.IniReadServValue("SERV", "port"));
            Assert.Equal("", INIFileUtil.IniReadServValue("Serv", "Missing"));
            // Reads are capped at 255*10 - 1 = 2549 characters, so the 3000-character value comes
            // back cut.
            Assert.Equal(255 * 10 - 1, INIFileUtil.IniReadServValue("Serv", "Long").Length);
        }
    }
}
