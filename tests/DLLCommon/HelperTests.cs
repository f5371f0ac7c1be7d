/*
 * Round-trip and format checks for the shared helpers: Base64Hepler encodes text through an
 * encoding and decodes it back, MD5Hepler hashes text with a caller-supplied MD5 into lowercase
 * hex and verifies a hash, and Macro splits a 32-bit int into its high and low 16 bits.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using DLL_Common;
using DLL_Common.Protocol;
using Xunit;

namespace Tests.DLLCommon
{
    public class Base64HeplerTests
    {
        [Fact]
        public void EncodingThenDecodingGivesTheText()
        {
            // Mixing Korean and ASCII checks that multi-byte characters survive the round trip.
            string enc = Base64Hepler.Encoding("선장 captain");
            Assert.Equal("선장 captain", Base64Hepler.Decoding(enc));
        }

        [Fact]
        public void GivenEncodingIsUsedInsteadOfUtf8()
        {
            string enc = Base64Hepler.Encoding("é", Encoding.Unicode);
            Assert.Equal("6QA=", enc);
            Assert.Equal("é", Base64Hepler.Decoding(enc, Encoding.Unicode));
        }

        [Fact]
        public void BadInputThrows()
        {
            // Decoding rejects invalid input with FormatException; encoding rejects null with
            // ArgumentNullException.
            Assert.Throws<FormatException>(() => Base64Hepler.Decoding("not base64!"));
            Assert.Throws<ArgumentNullException>(() => Base64Hepler.Encoding(null));
        }
    }

    public class MD5HeplerTests
    {
        [Fact]
        public void HashIsLowercaseHexOfUtf8Bytes()
        {
            using (var md5 = MD5.Create())
            {
                Assert.Equal("900150983cd24fb0d6963f7d28e17f72", MD5Hepler.GetMd5Hash(md5, "abc"));
                Assert.Equal("66ddcd97cfdeabb2f6fb8a999b4bc76f", MD5Hepler.GetMd5Hash(md5, "é"));
            }
        }

        [Fact]
        public void VerifyIgnoresCaseAndRejectsOtherHash()
        {
            using (var md5 = MD5.Create())
            {
                // An uppercase hex string still verifies, so the comparison ignores case.
                Assert.True(MD5Hepler.VerifyMd5Hash(md5, "abc", "900150983CD24FB0D6963F7D28E17F72"));
                Assert.False(MD5Hepler.VerifyMd5Hash(md5, "abd", "900150983cd24fb0d6963f7d28e17f72"));
            }
        }
    }

    public class MacroTests
    {
        [Fact]
        public void HiwordAndLowordSplitTheInt()
        {
            Assert.Equal(0x1234, Macro.HIWORD(0x12345678));
            Assert.Equal(0x5678, Macro.LOWORD(0x12345678));
            // HIWORD(-1) is -1, so the high half keeps its sign; LOWORD(-1) is 0xFFFF, so the low
            // half is unsigned.
            Assert.Equal(-1, Macro.HIWORD(-1));
            Assert.Equal(0xFFFF, Macro.LOWORD(-1));
        }
    }
}
