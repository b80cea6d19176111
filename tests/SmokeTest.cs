using Xunit;

namespace Syritia.Tests
{
    public class SmokeTest
    {
        [Fact]
        public void Runs()
        {
            Assert.True(true);
        }
    }
}
