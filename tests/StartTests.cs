using Xunit;

namespace CloudStorage.Tests
{
    public class StartTests
    {
        [Fact]
        public void FreshStartShowsTheLicenceOverTheLoginScreenAndLogsIn()
        {
            var session = new DeviceSession();
            Assert.Contains("activity started: LoginActivity", session.Output);
            Assert.Contains("[dialog] \"Cloud Storage v1.0\"", session.Output);
            var main = session.Do("press positive", "type txtLoginUser " + TestEnv.User, "type txtLoginPwd " + TestEnv.Password, "tap LoginBtnLogin");
            Assert.Contains("\"Private\" \"3 items\"", main);
        }
    }
}
