using System;
using System.IO;
using System.Security.Cryptography;
using IOFlasher.Common;
using Xunit;

namespace IOFlasher.Tests
{
    // The project file's encoding and the log file.
    public class CommonTests
    {
        [Fact]
        public void EncryptedBuffersAreHiddenAndOthersRefused()
        {
            // The round trip runs in every project save and open test; here, that the bytes are
            // really hidden, and that a buffer that is no ciphertext is refused.
            byte[] data = new byte[16];
            new Random(16).NextBytes(data);
            Assert.NotEqual(data, clsSecurity.Encrypt(data));
            Assert.ThrowsAny<CryptographicException>(() => clsSecurity.Decrypt(new byte[16]));
        }

        [Fact]
        public void LogWriteAppendsOneLinePerCall()
        {
            string folder = Directory.CreateTempSubdirectory().FullName;
            clsFile.LogWrite("[ 1 ]     Connected", folder);
            clsFile.LogWrite("[ 2 ]     Project Opened :Demo .ioproj", folder);
            string[] lines = File.ReadAllLines(Path.Combine(folder, "IOFlasher.log"));
            Assert.Equal(new[] { "[ 1 ]     Connected", "[ 2 ]     Project Opened :Demo .ioproj" }, lines);
        }
    }
}
