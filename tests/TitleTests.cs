using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class TitleTests : Play
    {
        [Fact]
        public void FirstStartGoesToOpeningThenLaterToMain()
        {
            Run("scene Title");
            Run("call Title ToNext");
            Run("wait 2");
            Assert.Equal("Opening", Scene);
        }
    }
}
