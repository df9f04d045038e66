/*
 * Exercises the WebDAV file manager directly against the running server: listing, folder creation,
 * upload with progress, download, rename, move and delete, plus failure cases. Connect builds the
 * manager with the server, user and services settings and calls Connect before any other
 * operation. Tests that change storage work inside a uniquely named folder under /Private and
 * delete it in a finally block, so the shared server data stays as other tests expect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using pelsaZo;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>The WebDAV side of FileManager: WebDavCloudFilesManager, set up as FileManager sets it up, against the running server.</summary>
    public class WebDavTests
    {
        static WebDavCloudFilesManager Connect(string password = TestEnv.Password)
        {
            // Both addresses come from the app's string resources, so the tests use the servers
            // the app is configured for.
            var cfm = new WebDavCloudFilesManager(FileManagerType.NECMVP)
                { Server = TestEnv.WebDavUrl, User = TestEnv.User, Password = password, WSServer = TestEnv.ServicesUrl };
            cfm.Connect();
            return cfm;
        }

        static string NewFolder(WebDavCloudFilesManager cfm)
        {
            // Eight hex characters of a new GUID keep this folder apart from leftovers of earlier
            // runs.
            string path = "/Private/test-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            cfm.CreateFolder(new DirInfo { NativePath = path });
            return path;
        }

        [Fact]
        public void ListsTheRootFoldersAndAFoldersFilesWithSizesAndItemCounts()
        {
            var cfm = Connect();
            cfm.GetAllItemsInFolder("/", out var dirs, out var files);
            // Ordinal sorting fixes the order by code point, independent of culture.
            Assert.Equal(new[] { "/Private", "/Shared", "/SharedWithMe" }, dirs.Select(d => d.ToString()).OrderBy(p => p, StringComparer.Ordinal));
            Assert.Empty(files);

            cfm.GetAllItemsInFolder("/Private", out dirs, out files);
            var notes = files.Single(f => f.Name == "notes.txt");
            Assert.Equal("/Private/notes.txt", notes.ToString());
            // Size must equal the byte length of the file in the server's storage directory that
            // backs the listing.
            Assert.Equal(new System.IO.FileInfo(Path.Combine(TestEnv.Storage, "Private", "notes.txt")).Length, notes.Size);
            var docs = dirs.Single(d => d.Name == "docs");
            // The docs folder reports its parent path and an item count of 1.
            Assert.Equal(("/Private/docs", "/Private", 1), (docs.NativePath, docs.NativeParent, docs.Count));
        }

        [Fact]
        public void CreatesAFolderUploadsWithProgressAndDownloadsTheSameBytes()
        {
            var cfm = Connect();
            string dir = NewFolder(cfm);
            try
            {
                string local = Directory.CreateTempSubdirectory().FullName, source = Path.Combine(local, "blob.bin");
                var data = new byte[300000];
                // A fixed seed of 7 gives the same 300000 bytes on every run.
                new Random(7).NextBytes(data);
                File.WriteAllBytes(source, data);
                var progress = new List<int>();
                using (var stream = File.OpenRead(source))
                    cfm.UploadFileSync(stream, dir + "/blob.bin", e => progress.Add(e.PercentageProgress));
                // Only the last progress report is checked, and it must reach 100.
                Assert.Equal(100, progress.Last());
                cfm.GetAllItemsInFolder("/Private", out var dirs, out _);
                // The new folder's item count in the parent listing now includes the uploaded
                // file.
                Assert.Equal(1, dirs.Single(d => d.NativePath == dir).Count);

                string target = Directory.CreateDirectory(Path.Combine(local, "down")).FullName;
                // The download writes into the target directory under the remote name and reports
                // that name and the byte size.
                cfm.DownloadFileSync(dir + "/blob.bin", target, out _, out string name, out long size, e => { });
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(target, "blob.bin")));
                Assert.Equal(("blob.bin", data.LongLength), (name, size));
            }
            finally { cfm.DeleteFolder(dir); }
        }

        [Fact]
        public void RenamesMovesAndDeletes()
        {
            var cfm = Connect();
            string dir = NewFolder(cfm);
            try
            {
                cfm.CreateFolder(new DirInfo { NativePath = dir + "/sub" });
                // Three bytes are uploaded, so the later size of 3 shows the content survived the
                // rename and the move.
                cfm.UploadFileSync(new MemoryStream(new byte[] { 1, 2, 3 }), dir + "/a.txt", e => { });
                // RenameFile takes only the new name, while MoveFile takes the destination folder
                // path.
                cfm.RenameFile(dir + "/a.txt", "b.txt");
                cfm.MoveFile(dir + "/b.txt", dir + "/sub");
                cfm.RenameDir(dir + "/sub", "moved");
                var moved = cfm.GetItemInformation(dir + "/moved/b.txt");
                Assert.Equal((dir + "/moved/b.txt", 3L), (moved.NativePath, moved.Size));

                cfm.DeleteFile(dir + "/moved/b.txt");
                cfm.GetAllItemsInFolder(dir, out var dirs, out var files);
                // After the only file is deleted, the listing holds just the renamed subfolder,
                // with a count of 0.
                Assert.Equal(("moved", 0), (dirs.Single().Name, dirs.Single().Count));
                Assert.Empty(files);
            }
            finally { cfm.DeleteFolder(dir); }
        }

        [Fact]
        public void AWrongPasswordFailsConnect()
        {
            // A bad password fails at Connect with UnauthorizedAccessException.
            Assert.Throws<UnauthorizedAccessException>(() => Connect("wrong-pass"));
        }

        [Fact]
        public void DownloadingAMissingFileFailsAndWritesNothing()
        {
            string target = Directory.CreateTempSubdirectory().FullName;
            // Any exception type passes here. The check that matters is that the target directory
            // stays empty, so no partial file is left.
            Assert.ThrowsAny<Exception>(() => Connect().DownloadFileSync("/Private/none.txt", target, out _, out _, out _, e => { }));
            Assert.Empty(Directory.GetFiles(target));
        }

        [Fact]
        public void ListingAMissingFolderFails()
        {
            Assert.ThrowsAny<Exception>(() => Connect().GetAllItemsInFolder("/Private/none", out _, out _));
        }

        [Fact]
        public void ASharedFileIsNotCachedUntilFetched()
        {
            // A new SharedFileInfo starts out not cached.
            Assert.False(new SharedFileInfo().IsCached);
        }
    }
}
