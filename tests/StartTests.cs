using WeiDian.common;
using Xunit;

namespace tests
{
    public class StartTests
    {
        [Fact]
        public void MissingSettingReadsEmpty()
        {
            Assert.Equal("", Helper.GetValue("no_such_key"));
        }
    }
}
