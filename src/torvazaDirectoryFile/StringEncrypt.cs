/*
 * Encrypts strings and byte arrays with TripleDES, using the MD5 hash of a key string as the key,
 * and carries string results as Base64. The string overloads turn text into bytes, pass them to
 * the byte[] Encrypt/Decrypt pair, then Base64-encode or decode the result. Overloads without a
 * key use the fixed key "88888888". A separate XOR pair transforms strings character by character,
 * and two dialog-driven routines copy a chosen file to Base64 text and back.
 */
namespace Torvaza.torvazaDirectoryFile
{
    using System;
    using System.IO;
    using System.Text;
    using System.Security.Cryptography;
    using System.Windows.Forms;

    public class StringEncrypt
    {
        /// <summary>
        /// The private constructor keeps this all-static class from being instantiated.
        /// </summary>
        private StringEncrypt()
        {
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static string Encrypt(string original)
        {
            // This key must match the one given to the decrypting overloads, or the text is not
            // recovered.
            return 加密(original, "88888888");
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static string Decrypt(string original)
        {
            return 解密(original, "88888888", Encoding.Default);
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="original"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string 加密(string original, string key)
        {
            byte[] buff;
            byte[] kb;
            // Text and key both go through Encoding.Default, so non-ASCII text round-trips only if
            // decryption uses the same encoding.
            buff = System.Text.Encoding.Default.GetBytes(original);
            kb = System.Text.Encoding.Default.GetBytes(key);

            // Padding fills whole 8-byte blocks: a 5-byte input gives 8 bytes (12 Base64
            // characters), and an 8-byte input gives 16 bytes.
            return Convert.ToBase64String(Encrypt(buff, kb));
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="original"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string 解密(string original, string key)
        {
            return 解密(original, key, System.Text.Encoding.Default);
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encrypted"></param>
        /// <param name="key"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string 解密(string encrypted, string key, System.Text.Encoding encoding)
        {
            byte[] buff;
            byte[] kb;
            // Input that is not valid Base64 throws FormatException before any decryption.
            buff = Convert.FromBase64String(encrypted);
            // The key always uses Encoding.Default; the encoding argument only decodes the
            // recovered plaintext.
            kb = Encoding.Default.GetBytes(key);

            return encoding.GetString(Decrypt(buff, kb));
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="original"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        public static string Decrypt(string original, System.Text.Encoding encoding)
        {
            return 解密(original, "88888888", encoding);
        }

        /// <summary>
        /// MD5 摘要加密
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static byte[] MakeMD5(byte[] original)
        {
            MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
            byte[] kb;
            kb = hashmd5.ComputeHash(original);
            hashmd5 = null;
            return kb;
        }

        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="original"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] original, byte[] key)
        {
            TripleDESCryptoServiceProvider des;
            byte[] encrypted;
            des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            // The 16-byte MD5 digest is a valid TripleDES key length, so a key string of any
            // length maps to one repeatable key.
            des.Key = MakeMD5(key);
            // ECB uses no IV, so Decrypt needs only the same key to reverse this call.
            des.Mode = System.Security.Cryptography.CipherMode.ECB;

            // The output length is the next multiple of 8 above the input length, so an empty
            // input still yields 8 bytes.
            encrypted = des.CreateEncryptor().TransformFinalBlock(original, 0, original.Length);
            return encrypted;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encrypted"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] encrypted, byte[] key)
        {
            TripleDESCryptoServiceProvider des;
            byte[] decrypted;
            des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            des.Key = MakeMD5(key);
            des.Mode = System.Security.Cryptography.CipherMode.ECB;
            // Input that is not a whole number of blocks, or was made with another key, usually
            // throws CryptographicException instead of returning bytes.
            decrypted = des.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length);
            return decrypted;
        }


        /// <summary>
        /// 加密
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        public static byte[] Encrypt(byte[] original)
        {
            // Uses the same fixed key as the string overloads, so this output, once
            // Base64-encoded, can be read by Decrypt(string).
            byte[] kb = System.Text.Encoding.Default.GetBytes("88888888");
            byte[] buff = Encrypt(original, kb);

            return buff;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="encrypted"></param>
        /// <returns></returns>
        public static byte[] Decrypt(byte[] encrypted)
        {
            byte[] kb = System.Text.Encoding.Default.GetBytes("88888888");
            byte[] original = Decrypt(encrypted, kb);

            return original;
        }

        /// <summary>
        /// XORs each character with 's' (0x73) and keeps the length; for example 'a' (0x61) becomes
        /// 0x12. Applying it again restores the input, so Dencrypt1 reverses it.
        /// </summary>
        public static string Encrypt1(string sourceString)
        {
            char[] mainChar = sourceString.ToCharArray();
            StringBuilder tempString = new StringBuilder();
            for (int i = 0; i < mainChar.Length; i++)
            {
                mainChar[i] = (char)(mainChar[i] ^ 's');
            }
            for (int i = 0; i < mainChar.Length; i++)
            {
                tempString.Append(mainChar[i].ToString());
            }
            return tempString.ToString();
        }

        /// <summary>
        /// XOR is its own inverse here: 0x12 ^ 0x73 gives 0x61, 'a' again.
        /// </summary>
        public static string Dencrypt1(string ciphertext)
        {
            char[] mainChar = ciphertext.ToCharArray();
            StringBuilder tempString = new StringBuilder();
            for (int i = 0; i < mainChar.Length; i++)
            {
                mainChar[i] = (char)(mainChar[i] ^ 's');
            }
            for (int i = 0; i < mainChar.Length; i++)
            {
                tempString.Append(mainChar[i].ToString());
            }
            return tempString.ToString();
        }

        /// <summary>
        /// 加密文件
        /// </summary>
        public static void 加密文件()
        {
            string suffix;
            string path;
            OpenFileDialog FileC;
            string strTxt;
            suffix = ".enc";
            FileC = new OpenFileDialog();
            FileC.Filter = "影美图片文件|*.*";
            FileC.DefaultExt = "影美文件";
            FileC.Title = "影美多媒体应用系统";
            // Cancelling leaves FileName empty, and the check below relies on that to skip all
            // file work.
            FileC.ShowDialog();
            path = FileC.FileName;
            if (path.Trim() != "")
            {
                // Reads the whole file into memory and stores it as Base64 text, with no key or
                // cipher applied.
                strTxt = Convert.ToBase64String(File.ReadAllBytes(path));
                // Writes beside the source, so photo.jpg becomes photo.jpg.enc, replacing any
                // existing file of that name.
                File.WriteAllText(path + suffix, strTxt);
                MessageBox.Show("成功选择了" + suffix + "\r\n  文件:", "影美多媒体应用系统");
            }
        }

        /// <summary>
        /// 解密文件
        /// </summary>
        public static void 解密文件()
        {
            string suffix;
            string path;
            OpenFileDialog FileC;
            string strTxt;
            suffix = ".dec";
            FileC = new OpenFileDialog();
            FileC.Filter = "影美图片文件|*.*";
            FileC.DefaultExt = "影美文件";
            FileC.Title = "影美多媒体应用系统";
            FileC.ShowDialog();
            path = FileC.FileName;
            if (path.Trim() != "")
            {
                // Base64 is ASCII, so this reads back exactly what 加密文件 wrote; non-Base64 content
                // throws FormatException.
                strTxt = File.ReadAllText(path, System.Text.Encoding.Default);
                // Appends ".dec" rather than removing ".enc", so photo.jpg.enc is restored as
                // photo.jpg.enc.dec.
                File.WriteAllBytes(path + suffix, Convert.FromBase64String(strTxt));
                MessageBox.Show("成功选择了" + suffix + "\r\n  文件:", "影美多媒体应用系统");
            }
        }
    }
}
