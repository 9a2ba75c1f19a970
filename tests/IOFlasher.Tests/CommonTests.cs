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
        public void EncryptedBuffersDecryptBackForAnyLength()
        {
            foreach (int length in new[] { 0, 1, 16, 4731 })
            {
                byte[] data = new byte[length];
                new Random(length).NextBytes(data);
                byte[] encrypted = clsSecurity.Encrypt(data);
                Assert.NotEqual(data, encrypted);
                Assert.Equal(data, clsSecurity.Decrypt(encrypted));
            }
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
