/*
 * Calls FileManager and the web service clients directly against the running WebDAV and services
 * servers, without the device. Login initialises the FileManager singleton and sets its private
 * folder name. The tests then compare what the services return with the storage directory, and
 * with the lines the servers append to files in the run directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using CloudStorage_Android;
using pelsaZo;
using pelsaZo.necst.servicemanager;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>The web services behind FileManager and the login screen, against the running servers.</summary>
    public class ServicesTests
    {
        static readonly string Private = TestEnv.AppString("privateFolderName");

        static FileManager Login()
        {
            FileManager.Initialice(TestEnv.User, TestEnv.Password, TestEnv.WebDavUrl, TestEnv.ServicesUrl);
            FileManager fm = FileManager.GetInstance();
            fm.PrivateFolderName = Private;
            return fm;
        }

        /// <summary>
        /// Sums every file under the folder recursively and divides by 1024 cubed: 4096 bytes gives
        /// 4096 / 1073741824, about 3.8e-6 GB.
        /// </summary>
        static float UsedGB(string folder) =>
            (float)(new DirectoryInfo(TestEnv.Storage + folder).EnumerateFiles("*", SearchOption.AllDirectories).Sum(f => f.Length) / Math.Pow(1024, 3));

        /// <summary>What the run's file of that name gained while action ran.</summary>
        static string Appended(string name, Action action)
        {
            string file = Path.Combine(TestEnv.RunDir, name);
            Func<string> read = () => File.Exists(file) ? File.ReadAllText(file) : "";
            // Only the earlier length is kept, so the result is just the text added while action
            // ran; a missing file reads as empty.
            int before = read().Length;
            action();
            return read().Substring(before);
        }

        /// <summary>
        /// The arguments are fixed, so the recorded line can be compared in full: expiration 7, a
        /// share password, a comment, and one entry each in the user, mail and phone lists.
        /// </summary>
        static bool Share(FileManager fm, string path) =>
            fm.ShareFile(path, TestEnv.User, 7, true, "secret", "for the team", new List<string> { "ben@example.com" },
                new List<string> { "guest@example.org" }, new List<string> { "+34600111222" });

        [Fact]
        public void QuotasAndUsedSpaceComeFromTheUsersFileAndTheStorage()
        {
            FileManager fm = Login();
            Assert.Equal(5f, fm.GetTotalSpace(FileManager.QuotaType.Private));
            Assert.Equal(2f, fm.GetTotalSpace(FileManager.QuotaType.Public));
            Assert.Equal(UsedGB(TestEnv.AppString("publicFolderName")), fm.GetUsedSpace(FileManager.QuotaType.Public));
            float before = fm.GetUsedSpace(FileManager.QuotaType.Private);
            Assert.Equal(UsedGB(Private), before);

            string path = Private + "/quota-" + Guid.NewGuid().ToString("N") + ".bin";
            // The folder is refreshed before the used space is read again, which must grow by
            // exactly 4096 bytes expressed in GB.
            fm.UploadFile(path, new MemoryStream(new byte[4096]), e => { });
            fm.refreshDir(Private);
            Assert.Equal(before + 4096 / (float)Math.Pow(1024, 3), fm.GetUsedSpace(FileManager.QuotaType.Private));
            fm.DeleteTarget(path);
        }

        [Fact]
        public void UsersAreTheColleaguesButNotTheUser()
        {
            // Sorting by email makes the order irrelevant; the logged-in user must be absent from
            // the list.
            Assert.Equal(new[] { "ben@example.com", "carla@example.com" }, Login().GetUsers().Select(u => u.Email).OrderBy(e => e));
        }

        [Fact]
        public void ShareOfAFileIsRecordedWithEveryArgument()
        {
            FileManager fm = Login();
            // Listing Private first puts notes.txt into FileManager's cache before it is shared.
            fm.refreshDir(Private);
            bool shared = false;
            string line = Appended("shares.txt", () => shared = Share(fm, Private + "/notes.txt"));
            Assert.True(shared);
            // Each share appends one JSON line; the path gains a leading slash, and isFolder is
            // false for a file.
            Assert.Equal("{\"user\":\"ana@example.com\",\"path\":\"/Private/notes.txt\",\"username\":\"ana@example.com\",\"isFolder\":false,"
                + "\"sharePassword\":\"secret\",\"isPrivate\":true,\"readOnly\":true,\"expirationTime\":7,\"comment\":\"for the team\","
                + "\"listUser\":[\"ben@example.com\"],\"listEmail\":[\"guest@example.org\"],\"listPhone\":[\"+34600111222\"]}\n", line);
        }

        [Fact]
        public void ShareOfAPathGoneFromTheStorageFails()
        {
            FileManager fm = Login();
            string path = Private + "/gone-" + Guid.NewGuid().ToString("N") + ".txt";
            fm.UploadFile(path, new MemoryStream(new byte[1]), e => { });
            fm.refreshDir(Private);
            fm.DeleteTarget(path); // still in FileManager's cache: the services server must refuse it
            // A refused share returns false and appends nothing to the shares file.
            Assert.Equal("", Appended("shares.txt", () => Assert.False(Share(fm, path))));
        }

        [Fact]
        public void ReminderOfAKnownAddressGoesToTheOutbox()
        {
            // The reminder client is pointed at the asmx endpoint on the services server.
            var web = new wsDataWeb { Url = TestEnv.ServicesUrl + "/AdvancedFeaturesAdmin/wsDataWeb.asmx" };
            Assert.Contains("To: ben@example.com", Appended("outbox.txt", () => web.RememberPassword("ben@example.com")));
            // An unknown address makes the call throw WebException.
            Assert.Throws<WebException>(() => web.RememberPassword("nobody@example.com"));
        }

        [Fact]
        public void WrongPasswordFailsLoginAndTheServices()
        {
            // Initialice throws on a wrong password, and the service manager's quota call fails
            // with WebException.
            Assert.ThrowsAny<Exception>(() => FileManager.Initialice(TestEnv.User, "wrong", TestEnv.WebDavUrl, TestEnv.ServicesUrl));
            Assert.Throws<WebException>(() => new ServiceManager(TestEnv.ServicesUrl, TestEnv.User, "wrong").GetQuota(TYPE_CONNECTION.CONNECT_PERSONAL));
        }
    }
}
