/*
 * Drives the logged-in app through scripted device commands and checks the screen text for search,
 * settings, login options and help, while one test calls FileManager directly. Each batch passed
 * to Do returns the output it produced, so later asserts depend on the screen state left by
 * earlier batches. The settings test also reopens the app on the preferences stored by the
 * previous session.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace CloudStorage.Tests
{
    public class SettingsSearchTests
    {
        [Fact]
        public void SearchListsTheFolderRowsByPrefixAndOpensAResult()
        {
            var s = DeviceSession.LoggedIn();
            // Opens the first root row, then searches with the uppercase prefix "DO". The folder
            // row "docs" matches and "notes.txt" does not, so letter case does not block a prefix
            // match.
            var found = s.Do("item 0", "menu metSearch", "search DO");
            Assert.Contains("activity started: SearchFileActivity", found);
            Assert.Contains("[0] [ico_dircontent] \"docs\" \"1 items\"", found);
            Assert.DoesNotContain("notes.txt", found);

            // Picking a folder result finishes the running Main screen and starts a new one on
            // that folder's path.
            var opened = s.Do("item 0");
            Assert.Contains("activity finished: Main", opened);
            Assert.Contains("activity started: Main", opened);
            Assert.Contains("pathText TextView: \"/Private/docs\"", opened);

            // A file result does not navigate. It asks for download confirmation and keeps the
            // search screen open until the dialog is answered.
            var asked = s.Do("menu metSearch", "search rep", "item 0");
            Assert.Contains("message: " + string.Format(TestEnv.AppString("content_download_confirm"), "report.pdf"), asked);
            Assert.DoesNotContain("activity finished: SearchFileActivity", asked);
            Assert.Contains("activity finished: SearchFileActivity", s.Do("press negative"));
            // A prefix with no match leaves the result list without any numbered rows.
            Assert.DoesNotContain("[0]", s.Do("menu metSearch", "search zzz"));
        }

        [Fact]
        public void TheRootIsAFolderAndAFolderNotYetFetchedHoldsAndFindsNothing()
        {
            // The lowercase name "private" still finds the root's Private entry, but a folder that
            // has not been fetched contains and finds nothing.
            var files = CloudStorage_Android.FileManager.Initialice(TestEnv.User, TestEnv.Password, TestEnv.WebDavUrl, TestEnv.ServicesUrl);
            Assert.True(files.ContainsFile("/", "private"));
            Assert.False(files.ContainsFile("/Private/docs", "report.pdf"));
            Assert.Empty(files.SearchInDirectory("/Private/docs", "rep"));
        }

        [Fact]
        public void SettingsShowVersionAndQuotasKeepTheLoginOptionsConsistentAndTheSortOrder()
        {
            var s = DeviceSession.LoggedIn();
            var settings = s.Do("menu metSettings");
            // The expected version is read from the manifest's versionName attribute, matched by
            // local name so the namespace prefix does not matter.
            Assert.Contains(": v" + (string)XDocument.Load(Path.Combine(TestEnv.Root, "CloudStorage_Android", "Properties", "AndroidManifest.xml"))
                .Root.Attributes().Single(a => a.Name.LocalName == "versionName"), settings);
            Assert.Contains("% of 5 GB used", settings);
            Assert.Contains("% of 2 GB used", settings);

            // Clearing saved-user also clears auto-connect. Turning auto-connect on sets
            // saved-user again, and clearing saved-password then clears auto-connect.
            Assert.Matches(@"chkAutoConnect .*: \[ \]", s.Do("tap chkSaveUser"));
            var on = s.Do("tap chkAutoConnect");
            Assert.Matches(@"chkSaveUser .*: \[x\]", on);
            Assert.Matches(@"chkAutoConnect .*: \[x\]", on);
            Assert.Matches(@"chkAutoConnect .*: \[ \]", s.Do("tap chkSavePassword"));
            Assert.Contains("= Size", s.Do("tap lstSort", "item 3"));
            s.Do("back");

            // With fresh: false the stored preferences are kept, so login shows the saved user, an
            // empty password and auto-login unchecked.
            var login = new DeviceSession(fresh: false);
            Assert.Contains("txtLoginUser EditText: \"" + TestEnv.User + "\"", login.Output);
            Assert.Contains("txtLoginPwd EditText: \"\"", login.Output);
            Assert.Contains("cbLoginAutoLog CheckBox: [ ]", login.Output);
            var main = login.Do("type txtLoginPwd " + TestEnv.Password, "tap LoginBtnLogin");
            // The root rows come out in the size order chosen earlier, with SharedWithMe at index
            // 0 and Private at index 2.
            Assert.Contains("[0] [ico_dircontent] \"SharedWithMe\"", main);
            Assert.Contains("[2] [ico_dircontent] \"Private\"", main);
        }

        [Fact]
        public void HelpClosesTheSettingsAndShowsTheFaqPage()
        {
            // The FAQ address is the lo_faq_url string formatted with the faq_version integer
            // resource.
            int version = (int)XDocument.Load(Path.Combine(TestEnv.Root, "CloudStorage_Android", "Resources", "values", "integers.xml"))
                .Root.Elements("integer").Single(e => (string)e.Attribute("name") == "faq_version");
            var s = DeviceSession.LoggedIn();
            var help = s.Do("menu metSettings", "tap helpfaq");
            Assert.Contains("activity finished: Preferences", help);
            Assert.Contains("layout_tos_content WebView: " + string.Format(TestEnv.AppString("lo_faq_url"), version), help);
            // Going back from the FAQ page returns to a screen headed by the app name.
            Assert.Contains("=== " + TestEnv.AppString("app_name") + " ===", s.Do("back"));
        }
    }
}
