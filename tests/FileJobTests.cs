/*
 * Exercises the file jobs of the main list against the storage's real directory and the device's
 * /sdcard. Each test logs in, usually creates its own folder under /Private through the app, acts
 * on it by menu commands, and checks both the printed screen and the files on disk. xUnit builds a
 * new instance for each test and calls Dispose after it, so every test gets its own random folder
 * name, and both copies of that folder are removed at the end.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>Open, create folder, upload (and its finished notification), refresh, rename, delete, cut and paste, each in a folder of its own.</summary>
    public class FileJobTests : IDisposable
    {
        // A unique folder in the storage's /Private and on the device's /sdcard; both removed after the test.
        readonly string name = "fj-" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Remote is the storage's own directory for the folder, so assertions read the server side
        /// directly; Local is the same name on the device, where files to upload are written.
        /// </summary>
        string Remote => Path.Combine(TestEnv.Storage, "Private", name);
        string Local => "/sdcard/" + name;

        public void Dispose()
        {
            // Each directory is checked first because a test may never create it: a test that
            // writes no local file leaves Local absent. The recursive delete removes anything
            // uploaded or created inside.
            foreach (var dir in new[] { Remote, Local })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
        }

        /// <summary>The index of the row showing <paramref name="text"/> in the printed list (the last one printed).</summary>
        static string Row(string output, string text)
        {
            // Matches a row such as [3] [ico_txt] "a.txt", with the icon part optional so rows
            // without an icon match too; the escaped text must be the whole quoted label.
            var matches = Regex.Matches(output, @"\[(\d+)\] (?:\[\w+\] )?""" + Regex.Escape(text) + @"""");
            Assert.NotEmpty(matches);
            // One command's output can hold several printed lists, so the last match wins: if
            // "a.txt" shows at [1] and then, after a refresh, at [2], the result is "2".
            return matches[matches.Count - 1].Groups[1].Value;
        }

        /// <summary>Logged in and inside the test's folder, made through the app in /Private.</summary>
        DeviceSession InNewFolder()
        {
            var s = DeviceSession.LoggedIn();
            // item 0 opens Private, the first root row; "type -" fills the dialog's field and the
            // positive button confirms it.
            s.Do("item 0", "menu createFolder", "type - " + name, "press positive");
            s.Do("item " + Row(s.Output, name));
            Assert.Contains("pathText TextView: \"/Private/" + name + "\"", s.Output);
            return s;
        }

        /// <summary>Uploads a local file through the outside image picker under its own name.</summary>
        static string Upload(DeviceSession s, string localPath) =>
            s.Do("menu uploadFile", "item 0", "result ok file://" + localPath, "press positive");

        string LocalFile(string file, string text)
        {
            Directory.CreateDirectory(Local);
            File.WriteAllText(Path.Combine(Local, file), text);
            return Path.Combine(Local, file);
        }

        [Fact]
        public void OpeningAFileDownloadsItOnceThenViewsIt()
        {
            var s = InNewFolder();
            Upload(s, LocalFile("a.txt", "bytes of a"));
            s.Do("item " + Row(s.Output, "a.txt"));
            // The first open of a file with no local copy asks before downloading, and declining
            // must not start the download.
            Assert.Contains("a.txt is not on this device yet. Download it?", s.Output);
            Assert.DoesNotContain("dialog shown: Downloading", s.Do("press negative"));
            var opened = s.Do("item " + Row(s.Output, "a.txt"), "press positive");
            // The download lands under the app's external files directory, mirroring the remote
            // path, and the VIEW intent points at that copy with type text/plain for a .txt file.
            var copy = "/sdcard/Android/data/com.example.cloudstorage/files/Private/" + name + "/a.txt";
            Assert.Equal("bytes of a", File.ReadAllText(copy));
            Assert.Contains("dialog shown: Downloading", opened);
            Assert.Contains("intent sent outside the app: action=android.intent.action.VIEW data=file://" + copy + " type=text/plain", opened);
            // A second open finds the local copy, so no dialog appears and the viewer opens at
            // once.
            var again = s.Do("item " + Row(s.Output, "a.txt"));
            Assert.DoesNotContain("dialog shown", again);
            Assert.Contains("action=android.intent.action.VIEW data=file://" + copy, again);
        }

        [Fact]
        public void CreatingAFolderAddsItAndRefusesAnExistingName()
        {
            var s = DeviceSession.LoggedIn();
            // The dialog prefills "New folder" with all of it selected, so typing replaces it.
            Assert.Contains("- EditText: \"New folder\" selected \"New folder\"", s.Do("item 0", "menu createFolder"));
            var created = s.Do("type - " + name, "press positive");
            Assert.Contains("toast: Folder " + name + " created", created);
            // A new folder shows 0 items because a directory entry's Length is its count of
            // entries.
            Assert.Contains("\"" + name + "\" \"0 items\"", created);
            Assert.True(Directory.Exists(Remote));
            var again = s.Do("menu createFolder", "type - " + name, "press positive");
            // A second folder of the same name is refused with a Folder exists dialog, and
            // confirming that dialog must not start creating.
            Assert.Contains("[dialog] \"Folder exists\"", again);
            Assert.DoesNotContain("Creating folder", s.Do("press positive"));
        }

        [Fact]
        public void UploadingAFilePickedInTheLocalFileManagerAddsIt()
        {
            // The file is written before the session starts, so the in-app file manager lists it
            // when it opens on /sdcard.
            var file = LocalFile("photo.new.jpg", "not really a photo");
            var s = InNewFolder();
            // item 2 of the upload menu opens the app's own LocalFileManagerActivity; item 1 sends
            // a PICK intent outside, and item 0 is the image picker that Upload uses.
            var picker = s.Do("menu uploadFile", "item 2");
            Assert.Contains("activity started: LocalFileManagerActivity", picker);
            Assert.Contains("path TextView: \"/sdcard\"", picker);
            // Row indices come from the earlier outputs (picker, inside), because back returns to
            // the same lists.
            var inside = s.Do("item " + Row(picker, name));
            Assert.Contains("[0] [icon_folder_up] \"../\"", inside);
            Assert.Contains("buttonConfirm Button: \"Select\" (disabled)", inside);
            Assert.Contains("path TextView: \"/sdcard\"", s.Do("back"));
            s.Do("item " + Row(picker, name));
            // A newline right after the label shows that the button has lost its (disabled) mark.
            // Carriage returns are stripped so the check holds with either line ending.
            Assert.Contains("buttonConfirm Button: \"Select\"\n", s.Do("item " + Row(inside, "photo.new.jpg")).Replace("\r", ""));
            var named = s.Do("tap buttonConfirm");
            Assert.Contains("activity finished: LocalFileManagerActivity", named);
            // The name dialog is prefilled with the file name, and only the part before the last
            // dot is selected: photo.new.jpg selects photo.new.
            Assert.Contains("- EditText: \"photo.new.jpg\" selected \"photo.new\"", named);
            var done = s.Do("press positive");
            // The upload runs under notification id 4, which goes to 100 of 100 and is then
            // replaced by the finished notice under the same id.
            Assert.Contains("notification 4 posted: Uploading | Uploading photo.new.jpg", done);
            Assert.Contains("100% | progress 100/100", done);
            Assert.Contains("notification 4 posted: Upload finished", done);
            Assert.Contains("\"photo.new.jpg\"", done);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(Remote, "photo.new.jpg")));
            // the same name again, from the outside picker: asks before replacing it
            Assert.Contains("intent sent outside the app: action=android.intent.action.PICK type=video/*", s.Do("menu uploadFile", "item 1"));
            // Cancelling the outside picker returns no file, so no dialog follows.
            Assert.DoesNotContain("dialog shown", s.Do("result cancel"));
            // The same name again asks with a File exists dialog; confirming replaces the file and
            // finishes the upload.
            Assert.Contains("[dialog] \"File exists\"", Upload(s, file));
            Assert.Contains("Upload finished", s.Do("press positive"));
        }

        [Fact]
        public void TappingTheFinishedUploadNotificationClearsIt()
        {
            var s = InNewFolder();
            Assert.Contains("notification 4 posted: Upload finished", Upload(s, LocalFile("n.txt", "n")));
            // Tapping the finished notice runs its intent, which starts CancelNotification and
            // cancels id 4.
            var tapped = s.Do("notification 4");
            Assert.Contains("notification 4 cancelled", tapped);
            Assert.Contains("activity started: CancelNotification", tapped);
            Assert.DoesNotContain("notification intent not sent", tapped);
            Assert.Contains("pathText TextView: \"/Private/" + name + "\"", s.Do("back"));   // CancelNotification never finishes itself
        }

        [Fact]
        public void UploadingAMissingFileEndsInTheErrorNotification()
        {
            var s = InNewFolder();
            // The path names no local file, so the job ends in the failed notice and no remote
            // file is written.
            Assert.Contains("notification 4 posted: Upload failed", Upload(s, Local + "/missing.txt"));
            Assert.False(File.Exists(Path.Combine(Remote, "missing.txt")));
        }

        [Fact]
        public void RefreshListsAFilePutInTheStorageByHand()
        {
            var s = InNewFolder();
            // The file is written straight into the storage directory, outside the app, so only a
            // refresh can show it; the output printed before the write lacks it.
            File.WriteAllText(Path.Combine(Remote, "by-hand.txt"), "x");
            Assert.DoesNotContain("by-hand.txt", s.Output);
            Assert.Contains("\"by-hand.txt\"", s.Do("menu refresh"));
        }

        [Fact]
        public void RenamingAFolderChangesListAndServerAndAnEmptyNameDoesNothing()
        {
            var s = InNewFolder();
            s.Do("menu createFolder", "type - old", "press positive");
            // Confirming an empty name does nothing: no renaming progress appears.
            var empty = s.Do("long " + Row(s.Output, "old"), "menu rename", "type - ", "press positive");
            Assert.DoesNotContain("Renaming", empty);
            var renamed = s.Do("long " + Row(s.Output, "old"), "menu rename", "type - new", "press positive");
            // The toast gives the full old path but only the new name.
            Assert.Contains("toast: /Private/" + name + "/old renamed to new", renamed);
            Assert.Contains("\"new\" \"0 items\"", renamed);
            Assert.DoesNotContain("\"old\"", renamed);
            Assert.True(Directory.Exists(Path.Combine(Remote, "new")));
            Assert.False(Directory.Exists(Path.Combine(Remote, "old")));
        }

        [Fact]
        public void DeletingAFileRemovesItFromListAndServer()
        {
            var s = InNewFolder();
            Upload(s, LocalFile("gone.txt", "g"));
            // The long press picks the row for the context menu; host_delete_share asks before
            // deleting.
            var asked = s.Do("long " + Row(s.Output, "gone.txt"), "menu host_delete_share");
            Assert.Contains("message: Delete gone.txt?", asked);
            Assert.DoesNotContain("\"gone.txt\"", s.Do("press positive"));
            Assert.False(File.Exists(Path.Combine(Remote, "gone.txt")));
        }

        [Fact]
        public void CutAndPasteMovesAFileIntoAFolder()
        {
            var s = InNewFolder();
            Upload(s, LocalFile("m.txt", "m"));
            s.Do("menu createFolder", "type - dst", "press positive");
            s.Do("long " + Row(s.Output, "m.txt"), "menu host_cut_share");
            // Cut remembers the file; a long press on a folder then offers move_file, which moves
            // the cut file into it.
            var moved = s.Do("long " + Row(s.Output, "dst"), "menu move_file");
            Assert.Contains("toast: /Private/" + name + "/m.txt moved to /Private/" + name + "/dst", moved);
            Assert.DoesNotContain("\"m.txt\"", moved);
            Assert.True(File.Exists(Path.Combine(Remote, "dst", "m.txt")));
            // nothing under the shared-with-me folder can be cut, renamed or deleted
            var shared = s.Do("up", "up", "item 2", "long 1");
            Assert.Contains("host_cut_share \"Cut\" (disabled)", shared);
            Assert.Contains("host_delete_share \"Delete\" (disabled)", shared);
        }
    }
}
