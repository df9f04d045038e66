/*
 * Checks two ways into the app's lists. First, a file sent by another app is uploaded after login
 * through SendToCSDialog into a chosen cloud folder. Second, on a large screen the root list and a
 * folder's contents show side by side. The send test writes a uniquely named PDF in the device's
 * Download folder, and its finally block deletes both that file and the stored copy even when an
 * assertion fails.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace CloudStorage.Tests
{
    public class SendAndLargeTests
    {
        /// <summary>A file of the device's own, with a name no other test uses.</summary>
        static string LocalFile(string dir)
        {
            Directory.CreateDirectory(dir);
            // The random part keeps the name unused in Private, so the first send uploads without
            // a File exists dialog.
            var path = Path.Combine(dir, "send-" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".pdf");
            File.WriteAllText(path, "sent from another app");
            return path;
        }

        [Fact]
        public void AFileSentFromAnotherAppIsUploadedIntoTheChosenFolderAfterLogin()
        {
            var local = LocalFile("/sdcard/Download");
            var stored = Path.Combine(TestEnv.Storage, "Private", Path.GetFileName(local));
            try
            {
                var s = new DeviceSession();
                // The send intent starts SendToCSDialog, which needs a login and so starts
                // LoginActivity.
                var login = s.Do("press positive", "back", "send " + local + " application/pdf");
                Assert.Contains("activity started: SendToCSDialog", login);
                Assert.Contains("activity started: LoginActivity", login);
                var clouds = s.Do("type txtLoginUser " + TestEnv.User, "type txtLoginPwd " + TestEnv.Password, "tap LoginBtnLogin");
                // Logging in on the send path returns to the dialog's cloud list instead of
                // opening Main, and its upload button stays disabled until a folder is open.
                Assert.DoesNotContain("activity started: Main", clouds);
                Assert.Contains("cs_btnUploadF Button: \"" + TestEnv.AppString("act_footer_intent_upload") + "\" (disabled)", clouds);

                var priv = s.Do("item 0");
                Assert.Contains("cs_txtPath TextView: \"Private\"", priv);
                Assert.Contains("[0] [folder_cloud] \"..\"", priv);
                // Inside Private the dialog hides the .sync entry and lists folders before files.
                Assert.DoesNotContain(".sync", priv);
                Assert.True(priv.IndexOf("\"docs\"") < priv.IndexOf("\"notes.txt\""));
                Assert.DoesNotContain("(disabled)", priv);
                // Row 0 is "..", which leads back to the top list titled with the clouds string;
                // item 0 there reopens Private as the target.
                var up = s.Do("item 0");
                Assert.Contains("cs_txtPath TextView: \"" + TestEnv.AppString("string_clouds") + "\"", up);
                Assert.Contains("[0] [ico_dircontent] \"Private\"", up);
                s.Do("item 0");

                var sent = s.Do("tap cs_btnUploadF");
                Assert.Contains("activity finished: SendToCSDialog", sent);
                Assert.Contains("posted: " + TestEnv.AppString("notification_upload_finished"), sent);
                Assert.Equal("sent from another app", File.ReadAllText(stored));

                // Sending the same file again, with another MIME type, reaches the same name and
                // asks about the existing file; the negative answer cancels and posts no
                // notification.
                Assert.Contains("[dialog] \"" + TestEnv.AppString("title_fileExists") + "\"", s.Do("send " + local + " image/png", "item 0", "tap cs_btnUploadF"));
                Assert.DoesNotContain("notification", s.Do("press negative"));
            }
            finally { File.Delete(local); File.Delete(stored); }
        }

        [Fact]
        public void OnALargeScreenTheRootListStaysLeftAndFoldersOpenOnTheRight()
        {
            // A large session keeps the root list in fragmentSearchListView and opens folders in
            // fragmentContainer, so the first level shows no ".." row and no up bar.
            var s = DeviceSession.LoggedIn(large: true);
            var first = s.Do("item 0");
            Assert.Contains("[0] [ico_dircontent] \"Private\"", first);
            Assert.Contains("pathText TextView: \"/Private\"", first);
            Assert.DoesNotContain("\"..\"", first);
            Assert.DoesNotContain("[up]", first);

            // Naming fragmentContainer takes the row index from the right pane.
            var second = s.Do("item fragmentContainer " + Regex.Match(first, @"\[(\d+)\] \[ico_dircontent\] ""docs""").Groups[1].Value);
            Assert.Contains("[0] [ico_dircontent] \"Private\"", second);
            Assert.Contains("[0] [folder_cloud] \"..\"", second);
            Assert.Contains("[ico_pdf] \"report.pdf\"", second);
            Assert.Contains("[up] ===", second);

            // Root rows offer move_file but not rename, while rows on the right offer sharing.
            var rootMenu = s.Do("long fragmentSearchListView 0");
            Assert.Contains("move_file", rootMenu);
            Assert.DoesNotContain("rename", rootMenu);
            Assert.Contains("host_share", s.Do("long fragmentContainer 1"));
        }
    }
}
