/*
 * Checks StringEncrypt's keyed string encryption, which must round-trip and fail under a different
 * key, its character-by-character XOR pair, and file encryption run through dialogs by Ui.Run,
 * whose .enc output is the Base64 of the file's bytes and whose .enc.dec output restores them.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Torvaza.torvazaDirectoryFile;
using Xunit;

namespace Torvaza.Tests
{
    public class EncryptTests
    {
        [Fact]
        public void TripleDes_RoundTripsAndNeedsTheKey()
        {
            string c = StringEncrypt.加密("坐标 X=3512345.678", "k1");
            Assert.NotEqual("坐标 X=3512345.678", c);
            // After Base64 decoding the ciphertext must be a whole number of 8-byte blocks, the
            // block size of Triple DES.
            Assert.Equal(0, Convert.FromBase64String(c).Length % 8);
            Assert.Equal("坐标 X=3512345.678", StringEncrypt.解密(c, "k1"));
            Assert.Equal("abc", StringEncrypt.Decrypt(StringEncrypt.Encrypt("abc")));
            Assert.ThrowsAny<CryptographicException>(() => StringEncrypt.解密(c, "k2"));
        }

        [Fact]
        public void Xor_FlipsEachCharacterWithS()
        {
            // 'a' 0x61 ^ 's' 0x73 = 0x12, 'b' gives 0x11, 'c' 0x10
            Assert.Equal("\x12\x11\x10", StringEncrypt.Encrypt1("abc"));
            Assert.Equal("abc", StringEncrypt.Dencrypt1("\x12\x11\x10"));
        }

        [Fact]
        public void 加密文件_解密文件_KeepBinaryContent()
        {
            string path = Path.Combine(Ui.TempDir(), "img.bin");
            // Every byte value from 0 to 255 is included, so a conversion that lost or changed any
            // byte would fail the last comparison.
            byte[] data = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(path, data);
            Ui.Run(StringEncrypt.加密文件, Ui.PickFile(path), Ui.Ok);
            Assert.Equal(Convert.ToBase64String(data), File.ReadAllText(path + ".enc"));
            Ui.Run(StringEncrypt.解密文件, Ui.PickFile(path + ".enc"), Ui.Ok);
            Assert.Equal(data, File.ReadAllBytes(path + ".enc.dec"));
        }
    }
}
