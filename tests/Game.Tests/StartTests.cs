using Ixberex;
using SydaTia.Game;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void NewPlayerSeesHomeGuideAndLogin()
        {
            using (var game = new GameFixture())
            {
                Assert.NotNull(game.Panel(UIID.HomePanel));
                Assert.NotNull(game.Panel(UIID.FakeHomePanel));
                Assert.NotNull(game.Panel(UIID.LogoPanel));
                Assert.NotNull(game.Panel(UIID.SigninPanel));
                Assert.True(TDUpgradeItemTable.dataList.Count > 0);
            }
        }
    }
}
