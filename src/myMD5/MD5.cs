/*
 * Computes an MD5 digest of a string and returns it as lowercase hex, emulating unsigned 32-bit
 * arithmetic with 64-bit longs. Encrypt first fills the shared static mask tables, then
 * ConvertToWordArray pads the text into 16-word blocks. Each block runs through 64 FF/GG/HH/II
 * steps that mix the four running words a, b, c and d, and those words are then turned into hex
 * with WordToHex. Every add goes through AddUnsigned and every shift is masked to 32 bits, so
 * values stay within 0..4294967295.
 */
namespace myMD5
{
    using System;

    public partial class MD5
    {
        /// <summary>
        /// Shared tables sized in the static constructor and refilled by each Encrypt call;
        /// bitMasks[m] is 2^(m+1)-1, so WordToHex's bitMasks[7] is 255, and it depends on Encrypt
        /// having filled them first.
        /// </summary>
        static private long[] bitMasks;
        static private long[] powersOfTwo;

        /// <summary>
        /// Rotates a 32-bit value for shifts of 1 to 31; both helpers mask to 32 bits, so
        /// 0x80000001 rotated by 1 gives 2 | 1 = 3.
        /// </summary>
        static private long RotateLeft(long value, long shiftBits)
        {
            return ShiftLeft(value, shiftBits) | ShiftRight(value, 32L - shiftBits);
        }

        /// <summary>
        /// Adds two values modulo 2^32 without using bit 32: bits 0-29 are added directly and bits
        /// 30 and 31 are put back with XOR. Bits above 31 of either input are dropped, which also
        /// clears the high bits that ~ sets in G and I.
        /// </summary>
        static private long AddUnsigned(long x, long y)
        {
            long x8 = x & 2147483648L;
            long y8 = y & 2147483648L;
            long x4 = x & 1073741824L;
            long y4 = y & 1073741824L;
            long result = (x & 1073741823L) + (y & 1073741823L);
            // Both bit-30s set carry into bit 31, so that bit is toggled; for example 0xC0000000 +
            // 0x40000000 gives 0 ^ 0x80000000 ^ 0x80000000 = 0.
            if ((x4 & y4) != 0)
            {
                return result ^ 2147483648L ^ x8 ^ y8;
            }
            // Only one bit-30 is set, so the sum's own bit 30 decides whether it carries into bit
            // 31 or just sets bit 30.
            if ((x4 | y4) != 0)
            {
                if ((result & 1073741824L) != 0)
                {
                    return result ^ 3221225472L ^ x8 ^ y8;
                }
                return result ^ 1073741824L ^ x8 ^ y8;
            }
            return result ^ x8 ^ y8;
        }

        static private long F(long x, long y, long z)
        {
            return x & y | ~x & z;
        }

        static private long G(long x, long y, long z)
        {
            return x & z | y & ~z;
        }

        static private long H(long x, long y, long z)
        {
            return x ^ y ^ z;
        }

        static private long I(long x, long y, long z)
        {
            return y ^ (x | ~z);
        }

        /// <summary>
        /// Each step sets a = b + rotl(a + round function + message word + constant, s), all modulo
        /// 2^32; the four variants differ only in the round function.
        /// </summary>
        static private void FF(ref long a, long b, long c, long d, long x, long s, long ac)
        {
            a = AddUnsigned(a, AddUnsigned(AddUnsigned(F(b, c, d), x), ac));
            a = RotateLeft(a, s);
            a = AddUnsigned(a, b);
        }

        static private void GG(ref long a, long b, long c, long d, long x, long s, long ac)
        {
            a = AddUnsigned(a, AddUnsigned(AddUnsigned(G(b, c, d), x), ac));
            a = RotateLeft(a, s);
            a = AddUnsigned(a, b);
        }

        static private void HH(ref long a, long b, long c, long d, long x, long s, long ac)
        {
            a = AddUnsigned(a, AddUnsigned(AddUnsigned(H(b, c, d), x), ac));
            a = RotateLeft(a, s);
            a = AddUnsigned(a, b);
        }

        static private void II(ref long a, long b, long c, long d, long x, long s, long ac)
        {
            a = AddUnsigned(a, AddUnsigned(AddUnsigned(I(b, c, d), x), ac));
            a = RotateLeft(a, s);
            a = AddUnsigned(a, b);
        }

        /// <summary>
        /// Packs each character as one byte, four per word with the first character in the low
        /// byte, then appends the 0x80 byte and the bit length. Characters above 255 make
        /// Convert.ToByte throw.
        /// </summary>
        static private long[] ConvertToWordArray(string message)
        {
            int messageLength = message.Length;
            // Rounds the length up to whole 64-byte blocks that leave room for the marker byte and
            // 8 length bytes: length 0 or 55 gives 16 words, length 56 gives 32.
            int wordCount = ((messageLength + 8) / 64 + 1) * 16;
            long[] words = new long[wordCount];
            int bytePosition = 0;
            int byteCount = 0;
            int wordIndex;
            while (byteCount < messageLength)
            {
                wordIndex = byteCount / 4;
                bytePosition = byteCount % 4 * 8;
                words[wordIndex] = words[wordIndex] | ShiftLeft((uint)Convert.ToByte(message.Substring(byteCount, 1).ToCharArray()[0]), bytePosition);
                byteCount = byteCount + 1;
            }
            // byteCount now equals the message length, so the marker byte lands just past the last
            // character.
            wordIndex = byteCount / 4;
            bytePosition = byteCount % 4 * 8;
            words[wordIndex] = words[wordIndex] | ShiftLeft(128L, bytePosition);
            // The bit length is length*8 split over two words: the low 32 bits come from length <<
            // 3 masked, the high bits from length >> 29.
            words[wordCount - 2] = ShiftLeft(messageLength, 3L);
            words[wordCount - 1] = ShiftRight(messageLength, 29L);
            return words;
        }

        /// <summary>
        /// Emits the four bytes from the low byte up, each as two characters taken from the end of
        /// a looked-up prefix plus ToHex, so bytes under 16 or equal to 0 still fill two places.
        /// </summary>
        static private string WordToHex(long value)
        {
            string result = "";
            for (int count = 0; count <= 3; count++)
            {
                long byteValue = ShiftRight(value, count * 8) & bitMasks[7];
                string padded = (string)LookupString(34) + ToHex(byteValue);
                result = result + padded.Substring(padded.Length - 2);
            }
            return result;
        }

        /// <summary>
        /// Builds digits from least significant up; zero or negative input returns "".
        /// </summary>
        static private string ToHex(long value)
        {
            string result = "";
            while (value > 0)
            {
                result = HexDigit(value % 16L) + result;
                value = value / 16L;
            }
            return result;
        }

        static private string HexDigit(long digit)
        {
            // Values 0-9 use their decimal digit, while 10-15 come from the lookup table.
            switch (digit)
            {
                case 10:
                    return (string)LookupString(40);
                case 11:
                    return (string)LookupString(46);
                case 12:
                    return (string)LookupString(52);
                case 13:
                    return (string)LookupString(58);
                case 14:
                    return (string)LookupString(64);
                case 15:
                    return (string)LookupString(70);
                default:
                    return digit.ToString();
            }
        }

        /// <summary>
        /// Hashes sMessage; stype 32 gives all 32 hex characters, and any other value gives only
        /// the 16 from words b and c.
        /// </summary>
        static public string Encrypt(string sMessage, int stype)
        {
            string result = "";
            for (int m = 0; m <= 30; m++)
            {
                bitMasks[m] = Convert.ToInt64(Math.Pow(2d, m + 1) - 1d);
                powersOfTwo[m] = Convert.ToInt64(Math.Pow(2d, m));
            }

            long[] x = ConvertToWordArray(sMessage);
            // Starting state for the four words, reset on each call so results do not depend on
            // earlier calls.
            long a = 1732584193L;
            long b = 4023233417L;
            long c = 2562383102L;
            long d = 271733878L;

            for (int k = 0; k < x.Length; k += 16)
            {
                // Saved so the block's result can be added to the state it started from.
                long aa = a;
                long bb = b;
                long cc = c;
                long dd = d;

                FF(ref a, b, c, d, x[k], 7L, 3614090360L);
                FF(ref d, a, b, c, x[k + 1], 12L, 3905402710L);
                FF(ref c, d, a, b, x[k + 2], 17L, 606105819L);
                FF(ref b, c, d, a, x[k + 3], 22L, 3250441966L);
                FF(ref a, b, c, d, x[k + 4], 7L, 4118548399L);
                FF(ref d, a, b, c, x[k + 5], 12L, 1200080426L);
                FF(ref c, d, a, b, x[k + 6], 17L, 2821735955L);
                FF(ref b, c, d, a, x[k + 7], 22L, 4249261313L);
                FF(ref a, b, c, d, x[k + 8], 7L, 1770035416L);
                FF(ref d, a, b, c, x[k + 9], 12L, 2336552879L);
                FF(ref c, d, a, b, x[k + 10], 17L, 4294925233L);
                FF(ref b, c, d, a, x[k + 11], 22L, 2304563134L);
                FF(ref a, b, c, d, x[k + 12], 7L, 1804603682L);
                FF(ref d, a, b, c, x[k + 13], 12L, 4254626195L);
                FF(ref c, d, a, b, x[k + 14], 17L, 2792965006L);
                FF(ref b, c, d, a, x[k + 15], 22L, 1236535329L);

                GG(ref a, b, c, d, x[k + 1], 5L, 4129170786L);
                GG(ref d, a, b, c, x[k + 6], 9L, 3225465664L);
                GG(ref c, d, a, b, x[k + 11], 14L, 643717713L);
                GG(ref b, c, d, a, x[k], 20L, 3921069994L);
                GG(ref a, b, c, d, x[k + 5], 5L, 3593408605L);
                GG(ref d, a, b, c, x[k + 10], 9L, 38016083L);
                GG(ref c, d, a, b, x[k + 15], 14L, 3634488961L);
                GG(ref b, c, d, a, x[k + 4], 20L, 3889429448L);
                GG(ref a, b, c, d, x[k + 9], 5L, 568446438L);
                GG(ref d, a, b, c, x[k + 14], 9L, 3275163606L);
                GG(ref c, d, a, b, x[k + 3], 14L, 4107603335L);
                GG(ref b, c, d, a, x[k + 8], 20L, 1163531501L);
                GG(ref a, b, c, d, x[k + 13], 5L, 2850285829L);
                GG(ref d, a, b, c, x[k + 2], 9L, 4243563512L);
                GG(ref c, d, a, b, x[k + 7], 14L, 1735328473L);
                GG(ref b, c, d, a, x[k + 12], 20L, 2368359562L);

                HH(ref a, b, c, d, x[k + 5], 4L, 4294588738L);
                HH(ref d, a, b, c, x[k + 8], 11L, 2272392833L);
                HH(ref c, d, a, b, x[k + 11], 16L, 1839030562L);
                HH(ref b, c, d, a, x[k + 14], 23L, 4259657740L);
                HH(ref a, b, c, d, x[k + 1], 4L, 2763975236L);
                HH(ref d, a, b, c, x[k + 4], 11L, 1272893353L);
                HH(ref c, d, a, b, x[k + 7], 16L, 4139469664L);
                HH(ref b, c, d, a, x[k + 10], 23L, 3200236656L);
                HH(ref a, b, c, d, x[k + 13], 4L, 681279174L);
                HH(ref d, a, b, c, x[k], 11L, 3936430074L);
                HH(ref c, d, a, b, x[k + 3], 16L, 3572445317L);
                HH(ref b, c, d, a, x[k + 6], 23L, 76029189L);
                HH(ref a, b, c, d, x[k + 9], 4L, 3654602809L);
                HH(ref d, a, b, c, x[k + 12], 11L, 3873151461L);
                HH(ref c, d, a, b, x[k + 15], 16L, 530742520L);
                HH(ref b, c, d, a, x[k + 2], 23L, 3299628645L);

                II(ref a, b, c, d, x[k], 6L, 4096336452L);
                II(ref d, a, b, c, x[k + 7], 10L, 1126891415L);
                II(ref c, d, a, b, x[k + 14], 15L, 2878612391L);
                II(ref b, c, d, a, x[k + 5], 21L, 4237533241L);
                II(ref a, b, c, d, x[k + 12], 6L, 1700485571L);
                II(ref d, a, b, c, x[k + 3], 10L, 2399980690L);
                II(ref c, d, a, b, x[k + 10], 15L, 4293915773L);
                II(ref b, c, d, a, x[k + 1], 21L, 2240044497L);
                II(ref a, b, c, d, x[k + 8], 6L, 1873313359L);
                II(ref d, a, b, c, x[k + 15], 10L, 4264355552L);
                II(ref c, d, a, b, x[k + 6], 15L, 2734768916L);
                II(ref b, c, d, a, x[k + 13], 21L, 1309151649L);
                II(ref a, b, c, d, x[k + 4], 6L, 4149444226L);
                II(ref d, a, b, c, x[k + 11], 10L, 3174756917L);
                II(ref c, d, a, b, x[k + 2], 15L, 718787259L);
                II(ref b, c, d, a, x[k + 9], 21L, 3951481745L);

                a = AddUnsigned(a, aa);
                b = AddUnsigned(b, bb);
                c = AddUnsigned(c, cc);
                d = AddUnsigned(d, dd);
            }

            // Words are written in order a, b, c, d, each as little-endian bytes, and then
            // lowercased.
            if (stype == 32)
            {
                result = (WordToHex(a) + WordToHex(b) + WordToHex(c) + WordToHex(d)).ToLower();
            }
            else
            {
                result = (WordToHex(b) + WordToHex(c)).ToLower();
            }
            return result;
        }

        public MD5()
        {
            InitializeRuntime();
        }

        /// <summary>
        /// Sizes both tables to 31 entries, matching indices 0..30 filled in Encrypt.
        /// </summary>
        static MD5()
        {
            InitializeRuntime();
            bitMasks = new long[31];
            powersOfTwo = new long[31];
        }

        internal static long ShiftLeft(long value, long bits)
        {
            // Masking to 32 bits discards bits shifted past bit 31, which RotateLeft relies on.
            return (value << (int)bits) & 4294967295L;
        }

        internal static long ShiftRight(long value, long bits)
        {
            // Masking before shifting means bits above 31 never shift down into the result.
            return (value & 4294967295L) >> (int)bits;
        }

        /// <summary>
        /// Returns an object by index from another class; callers cast it to string.
        /// </summary>
        internal static object LookupString(int index)
        {
            return pTBFgOIJZrlc37S7ER.VY48ebKNHgwDP6EfSo.WTPdOsm7o9(index);
        }

        internal static void InitializeRuntime()
        {
        }
    }
}
