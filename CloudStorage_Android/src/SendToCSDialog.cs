/*
 * Receives a file shared from another app and lets the user pick a cloud folder to upload it into.
 * OnCreate reads the shared file's path from the send intent. It then either starts login, when
 * FileManager has no instance, and resumes in OnActivityResult, or browses the root straight away.
 * LoadDir shows the cached listing at once and starts a background refresh; OnFilesRefreshed
 * redraws the list only if the user is still in that folder. Upload checks for a remote file with
 * the same name and asks before sending. It then hands the transfer to a background task and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Provider;
using Android.Database;
using Android.Views;
using Android.Net;
using pelsaZo;

namespace CloudStorage_Android
{
    [Activity(Label = "@string/lo_share_Title", Theme = "@style/Theme.Caltetix.Dialog")]
    [IntentFilter(new[] { Intent.ActionSend }, Label = "@string/int_share_media", DataMimeType = "application/*", Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionSend }, Label = "@string/int_share_media", DataMimeType = "image/*", Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionSend }, Label = "@string/int_share_media", DataMimeType = "audio/*", Categories = new[] { Intent.CategoryDefault })]
    [IntentFilter(new[] { Intent.ActionSend }, Label = "@string/int_share_media", DataMimeType = "video/*", Categories = new[] { Intent.CategoryDefault })]
    public class SendToCSDialog : ListActivity
    {
        // Dialog that pops up for the sharing options

        CSTableRow _fileTable;

        // Reference to directory being displayed after resuming app.
        // Only update when directory is refreshed.
        string _currentPath;
        // Background refresh of the folder being shown; when it finishes it calls OnFilesRefreshed
        // with the path it refreshed.
        BackgroundWork _refreshTask;

        // TextView that displays the current path on Cloud Storage
        TextView _pathLabel;

        // The path of the file being shared. Used in the share operation.
        string _clipFile;

        Button _uploadbtn;
        Button _cancelbtn;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            RequestWindowFeature(WindowFeatures.NoTitle);

            SetContentView(Resource.Layout.LocationActivity_browse);

            _uploadbtn = FindViewById<Button>(Resource.Id.cs_btnUploadF);
            _cancelbtn = FindViewById<Button>(Resource.Id.cs_btnCancelF);
            _pathLabel = FindViewById<TextView>(Resource.Id.cs_txtPath);

            // Browsing starts at the root, where upload is not allowed.
            _currentPath = "/";

            // The adapter starts empty and is refilled in place by RefillItems, so the same
            // adapter object serves every folder.
            _fileTable = new CSTableRow(this, new List<FileSystemItem>(), true);
            ListAdapter = _fileTable;

            if (Intent != null && Intent.Action != null)
            {
                if (Intent.Action.Equals(Intent.ActionSend))
                {
                    ClipboardManager.ReturnIntent = Intent;
                    ConfigureSendIntent(Intent);

                    // No FileManager instance means there is no session, so login runs first with
                    // the Log4Share flag; its answer comes back to OnActivityResult under
                    // LogForShare.
                    if (FileManager.GetInstance() == null)
                    {
                        // login true parameter -> go back to this activity doing upload
                        Intent logIntent = new Intent();
                        logIntent.SetClass(this, typeof(LoginActivity));
                        logIntent.PutExtra("Log4Share", true);
                        StartActivityForResult(logIntent, LoginActivity.LogForShare);
                    }
                    else
                    {
                        LoadDir(_currentPath);
                    }
                }
                else
                {
                    Finish();
                }
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            // Only a successful login for sharing continues; any other result, including a
            // cancelled login, closes the dialog.
            if (requestCode == LoginActivity.LogForShare && resultCode == Result.Ok)
            {
                ClipboardManager.CurrentAppContext = this;

                // _currentPath is still "/" here, so browsing resumes at the root.
                LoadDir(_currentPath);
            }
            else
            {
                Finish();
            }
        }

        private void LoadDir(string dirPath)
        {
            _currentPath = dirPath;
            
            // At the root the label shows the clouds title and upload is off. Deeper down, the
            // label shows the last path segment, e.g. "/Box/Docs" shows "Docs", and upload is on
            // only if a shared path was accepted.
            if (_currentPath == "/")
            {
                _pathLabel.Text = Resources.GetText(Resource.String.string_clouds);
                _uploadbtn.Enabled = false;
            }
            else
            {
                _pathLabel.Text = dirPath.Substring(dirPath.LastIndexOf("/") + 1);
                _uploadbtn.Enabled = _clipFile != null;
            }

            // The cached listing is drawn first; the refresh then redraws it when it completes.
            RefillItems(_currentPath);
            RefreshCurrentDir();
        }

        private void OnFilesRefreshed(string refreshPath)
        {
            // A refresh that finishes after the user has moved to another folder is ignored, so it
            // cannot replace the listing now on screen.
            if (refreshPath != _currentPath) return; // if change directory

            RefillItems(refreshPath);
        }

        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            base.OnListItemClick(l, v, position, id);

            FileSystemItem selectedFile = _fileTable.GetItem(position);

            // Tapping a file does nothing; only folders, including the parent entry, are entered.
            if (selectedFile.isDir())
            {
                string selectedPath = selectedFile.NativePath;
                LoadDir(selectedPath);
            }
        }

        // Handlers are attached once here. Upload stays disabled until a folder below the root is
        // entered, and for good when the shared file could not be had or was refused.
        private void ConfigureSendIntent(Intent intent)
        {
            _uploadbtn.Enabled = false;
            _uploadbtn.Click += OnClick;
            _cancelbtn.Click += (sender, args) => Finish();

            string mimeType = intent.Type;
            try
            {
                var fileUri = (Android.Net.Uri)intent.GetParcelableExtra(Intent.ExtraStream);
                // For a content URI the "_data" column gives a filesystem path; when the cursor is
                // null or has no row, the URI's own path is used instead.
                ICursor cursor = ContentResolver.Query(fileUri, new String[] { "_data" }, null, null, null);

                string sharedPath;
                if (cursor != null && cursor.MoveToFirst())
                {
                    sharedPath = cursor.GetString(0); // column 0
                }
                else
                {
                    sharedPath = fileUri.Path;
                }
                if (cursor != null)
                {
                    cursor.Close();
                }

                // Files inside the app's own data directory are not accepted and _clipFile stays
                // null. Any exception here leaves it unset as well; LoadDir then keeps Upload off.
                if (!IsInsideAppDataDir(sharedPath))
                {
                    _clipFile = sharedPath;
                }
            }
            catch (Exception)
            {
            }
        }

        private bool IsInsideAppDataDir(string filePath)
        {
            // Both paths are made canonical so links and ".." segments are resolved before
            // comparing. Matching against dataDir + "/" keeps a sibling such as "/x/app2" from
            // counting as inside "/x/app".
            string dataDir = new Java.IO.File(ApplicationInfo.DataDir).CanonicalPath;
            string canonicalPath = new Java.IO.File(filePath).CanonicalPath;
            return canonicalPath == dataDir || canonicalPath.StartsWith(dataDir + "/");
        }

        private void OnClick(object sender, EventArgs eventArgs)
        {
            string fileName = System.IO.Path.GetFileName(_clipFile);
            // E.g. current folder "/Box/Docs" and shared file "a.jpg" give "/Box/Docs/a.jpg".
            string remoteFilePath = _currentPath + "/" + fileName;

            // When the name already exists, OK uploads to the same remote path anyway and Cancel
            // closes the dialog; otherwise the upload starts at once.
            if (FileManager.GetInstance().ContainsFile(_currentPath, fileName))
            {
                AlertDialog dialog = new AlertDialog.Builder(this)
                    .SetTitle(Resource.String.title_fileExists)
                    .SetIcon(Android.Resource.Drawable.IcDialogAlert)
                    .SetMessage(Resources.GetString(Resource.String.content_fileExists))
                    .SetCancelable(true)
                    .SetNegativeButton(Resource.String.string_cancel, (s, args) => { Finish(); } )
                    .SetPositiveButton(Resource.String.string_ok, (s, args) => { UploadFile(_clipFile, remoteFilePath); } )
                    .Create();

                dialog.Window.SetSoftInputMode(SoftInput.AdjustResize);
                dialog.Show();
            }
            else
            {
                UploadFile(_clipFile, remoteFilePath);
            }
        }

        private void UploadFile(string filePath, string remoteFilePath)
        {
            BackgroundWork work = new BackgroundWork(BackgroundWork.UploadWork);
            work.Execute(filePath, remoteFilePath);
            // The dialog closes right away and does not wait for the upload to finish.
            Finish();
        }

        private void RefillItems(string dirPath)
        {
            // Refill changes the adapter, so it is posted to the UI thread; this lets it be called
            // from the refresh callback as well as from LoadDir.
            RunOnUiThread(() =>
            {
                _fileTable.Refill(GetFilesInFolder(dirPath));
            });
        }

        private void RefreshCurrentDir()
        {
            _refreshTask = new BackgroundWork(BackgroundWork.RefreshDirWork);
            _refreshTask.OnFinishTask += OnFilesRefreshed;
            _refreshTask.Execute(_currentPath);
        }

        private List<FileSystemItem> GetFilesInFolder(string path)
        {
            var files = new List<FileSystemItem>();
            // The entry whose name equals the hidden-dir string minus its first character is left
            // out of the listing.
            files.AddRange(FileManager.GetInstance().GetDir(path, FetchType.NeverFetch)
                .Where(item => !item.Name.Equals(Resources.GetText(Resource.String.string_hidden_dir).Substring(1))));

            // Directories first, then by name
            files.Sort((first, second) =>
            {
                // Folders sort before files; items of the same kind sort by name.
                if (first.isDir() && second.isFile()) return -1;
                if (first.isFile() && second.isDir()) return 1;
                return string.Compare(first.Name, second.Name);
            });

            // A parent entry is added when the path has two or more segments ("/Box/Docs" splits
            // into three parts), or, outside the multi-fragment layout, for any folder except the
            // root.
            if (path.Split('/').Count() > 2 || (!ClipboardManager.IsMultiFragment && path != "/"))
            {
                var parentDir = new DirInfo();
                parentDir.Name = Resources.GetText(Resource.String.string_parent_dir);
                parentDir.Count = 0;
                // The parent path is the text before the last slash, or "/" when that slash is the
                // first character: "/Box/Docs" gives "/Box", and "/Box" gives "/".
                parentDir.NativePath = path.Substring(0, path.LastIndexOf('/') > 0 ? path.LastIndexOf('/') : 1);
                parentDir.NativeParent = "..";
                files.Insert(0, parentDir);
            }

            return files;
        }
    }
}
