using Xunit;

namespace Tests.Game
{
    public class AppStartTests
    {
        [Fact]
        public void FirstLaunchRunsTheTutorialLevel()
        {
            using var host = new HostRun();
            string output = host.Run("wait 5", "screen");
            Assert.Contains("scene Level_02", HostRun.LastScreen(output));
        }
    }
}
