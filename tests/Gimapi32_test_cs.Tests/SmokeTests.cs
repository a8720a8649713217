using System;
using Xunit;

namespace Gimapi32_test_cs.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Version()
        {
            var form = new Form1();
            Assert.NotNull(form);
        }
    }
}
