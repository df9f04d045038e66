/*
 * Covers the splash and login screens from a fresh install: the licence dialog, enabling the login
 * button, automatic login, wrong passwords, the password reminder and the help link. A
 * DeviceSession built with fresh: false starts again on the same device state, so whatever one
 * session stored, such as the accepted licence or remembered credentials, is seen by the next.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace CloudStorage.Tests
{
    public class LoginTests
    {
        const string Login = "tap LoginBtnLogin";

        [Fact]
        public void FreshStartShowsTheLicenceWhichIsStoredOnceAcceptedAndDeclineCloses()
        {
            var s = new DeviceSession();
            Assert.Contains("activity started: SplashActivity", s.Output);
            Assert.Contains("activity started: LoginActivity", s.Output);
            Assert.Contains("[dialog] \"" + TestEnv.AppString("app_name") + " v1.0\"", s.Output);
            // The dialog shows the bundled licence text in full, read from the project's Assets.
            Assert.Contains(File.ReadAllText(Path.Combine(TestEnv.Root, "CloudStorage_Android", "Assets", "license.txt")), s.Output);
            s.Do("press positive");
            // Once accepted, a non-fresh start finds the acceptance stored and shows no dialog; a
            // fresh start asks again, and declining finishes the login activity.
            Assert.DoesNotContain("[dialog]", new DeviceSession(fresh: false).Output);

            Assert.Contains("activity finished: LoginActivity", new DeviceSession().Do("press negative"));
        }

        [Fact]
        public void LoginNeedsBothFieldsListsTheTopFoldersAndLogsInByItselfNextTime()
        {
            var s = new DeviceSession();
            // With only the user typed the button stays disabled; it enables once both fields hold
            // text.
            Assert.Contains("LoginBtnLogin Button: \"Log in\" (disabled)", s.Do("press positive", "type txtLoginUser " + TestEnv.User));
            Assert.DoesNotContain("(disabled)", s.Do("type txtLoginPwd " + TestEnv.Password));
            var main = s.Do(Login);
            Assert.Contains("dialog shown: Checking user and password...", main);
            Assert.Contains("activity started: Main", main);
            // Each top folder row shows an item count equal to the number of entries directly in
            // its storage directory, not a recursive count.
            foreach (var top in new[] { "Private", "Shared", "SharedWithMe" })
                Assert.Contains($"\"{top}\" \"{Directory.GetFileSystemEntries(Path.Combine(TestEnv.Storage, top)).Length} items\"", main);

            // The remember box was left untouched, so the next non-fresh start logs in by itself
            // and goes straight to Main.
            Assert.Contains("activity started: Main", new DeviceSession(fresh: false).Output);
        }

        [Fact]
        public void WrongPasswordShowsTheErrorAndStays()
        {
            var s = new DeviceSession();
            var output = s.Do("press positive", "type txtLoginUser " + TestEnv.User, "type txtLoginPwd wrong", Login);
            Assert.Contains("message: " + TestEnv.AppString("LoginError"), output);
            Assert.DoesNotContain("activity started: Main", output);
            // The login screen stays, its header still printed after the error message.
            Assert.Contains("=== Login ===", output);
        }

        [Fact]
        public void WithRememberUncheckedTheNextStartAsksAgain()
        {
            new DeviceSession().Do("press positive", "type txtLoginUser " + TestEnv.User, "type txtLoginPwd " + TestEnv.Password, "tap cbLoginAutoLog", Login);
            // With remember unchecked, the password must not be kept in the shared preferences
            // file, and the next start shows an empty user field.
            Assert.DoesNotContain(TestEnv.Password, File.ReadAllText("/data/data/com.example.cloudstorage/shared_prefs/com.example.cloudstorage_preferences.xml"));
            var next = new DeviceSession(fresh: false).Output;
            Assert.DoesNotContain("activity started: Main", next);
            Assert.Contains("txtLoginUser EditText: \"\"", next);
        }

        [Fact]
        public void PasswordReminderIsMailedToAKnownAddressAndRefusedForAnUnknownOne()
        {
            var s = new DeviceSession();
            // The reminder dialog takes the address in its field; a known address gets the success
            // message and a mail appended to the run's outbox file.
            var sent = s.Do("press positive", "tap txtLogintPasswordRecover", "type - ben@example.com", "press positive");
            Assert.Contains("message: " + TestEnv.AppString("LoginResetedPwd"), sent);
            Assert.Contains("To: ben@example.com\nSubject: Password reminder", File.ReadAllText(Path.Combine(TestEnv.RunDir, "outbox.txt")));

            // back closes the message before asking again; an unknown address gets the error
            // string.
            var refused = s.Do("back", "tap txtLogintPasswordRecover", "type - nobody@example.com", "press positive");
            Assert.Contains("message: " + TestEnv.AppString("LoginResetedPwdError"), refused);
        }

        [Fact]
        public void HelpOpensTheHelpPageOutside()
        {
            var output = new DeviceSession().Do("press positive", "tap LoginBtnHelp");
            // The help link string is a format with one placeholder, filled here with 1.
            Assert.Contains("intent sent outside the app: action=android.intent.action.VIEW data=" + string.Format(TestEnv.AppString("helpLink"), 1), output);
        }
    }
}
