using ShareLink.TCP;
using ShareLink.Utility;
using Xunit;

namespace ShareLink.Tests
{
    [Collection("Engine")]
    public class EngineJsonTests
    {
        [Fact]
        public void PeerInfoWithoutUserIDStaysWithoutOne()
        {
            // A phone's discovery reply carries no UserID; reading it must not take this PC's
            TCPServiceInfo info = JsonConvertor.Deserialize<TCPServiceInfo>("{\"Name\":\"Phone\",\"SessionID\":\"s1\",\"Port\":13000}");
            Assert.Equal("Phone", info.Name);
            Assert.Equal(13000, info.Port);
            Assert.Null(info.UserID);
        }
    }
}
