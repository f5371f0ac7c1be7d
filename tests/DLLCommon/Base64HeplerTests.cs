using DLL_Common.Protocol;
using Xunit;

namespace Tests.DLLCommon
{
    public class Base64HeplerTests
    {
        [Fact]
        public void EncodingThenDecodingGivesTheText()
        {
            string enc = Base64Hepler.Encoding("선장 captain");
            Assert.Equal("선장 captain", Base64Hepler.Decoding(enc));
        }
    }
}
