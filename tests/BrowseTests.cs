/*
 * Drives one logged-in session through the folder list: it opens Private, then its docs subfolder,
 * goes back, climbs to the root through the ".." row, and checks that back at the root first warns
 * with a toast. Only the second back finishes Main and closes the app.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace CloudStorage.Tests
{
    public class BrowseTests
    {
        [Fact]
        public void FoldersOpenAndGoUpAndBackAtTheRootWarnsThenLeaves()
        {
            var s = DeviceSession.LoggedIn();
            var priv = s.Do("item 0");
            Assert.Contains("pathText TextView: \"/Private\"", priv);
            Assert.Contains("[0] [folder_cloud] \"..\" \"\"", priv);
            Assert.Contains("[ico_txt] \"notes.txt\" \"75.00 bytes \"", priv);
            Assert.Contains("[ico_dircontent] \"docs\" \"1 items\"", priv);

            // The index of the docs row is read from the printed list, not fixed, so the test
            // holds wherever sorting puts the row; group 1 is the bracketed number.
            var docs = s.Do("item " + Regex.Match(priv, @"\[(\d+)\] \[ico_dircontent\] ""docs""").Groups[1].Value);
            Assert.Contains("pathText TextView: \"/Private/docs\"", docs);
            Assert.Contains("[ico_pdf] \"report.pdf\" \"131.00 bytes \"", docs);

            Assert.Contains("pathText TextView: \"/Private\"", s.Do("back"));
            var root = s.Do("item 0");
            Assert.Contains("pathText TextView: \"/\"", root);
            Assert.Contains("[0] [ico_dircontent] \"Private\"", root);

            Assert.Contains("toast: " + TestEnv.AppString("ExitApp"), s.Do("back"));
            var left = s.Do("back");
            Assert.DoesNotContain("toast", left);
            Assert.Contains("activity finished: Main", left);
            Assert.Contains("app closed", left);
        }
    }
}
