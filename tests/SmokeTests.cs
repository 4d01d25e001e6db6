using System;
using Xunit;
using ZennoLin.Common;

namespace JalnoVan.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Runs()
        {
            Assert.Equal(4, 2 + 2);
        }
    }
}
