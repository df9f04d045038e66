/*
 * List fragment showing the root directory "/" from the FileManager singleton through a CSTableRow
 * adapter. A tap adds the item to the selection in multi-select mode or opens a directory, either
 * in the second pane or in a new Main activity. For a file it opens an existing local copy, or
 * else asks before starting a BackgroundWork download, which opens the file when it finishes.
 */
using System.IO;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.App;
using Android.Support.V4.App;
using Android.Runtime;
using Android.Util;
using Android.Content.PM;
using Uri = Android.Net.Uri;
using Android.Webkit;
using pelsaZo;
using Android.Preferences;

namespace CloudStorage_Android
{
    public class RootListFragment : Android.Support.V4.App.ListFragment
    {
        private const string LOGTAG = "RootListFragment";

        private CSTableRow _fileTable;

        private string _currentPath;

        public RootListFragment()
        {
            // The fragment always starts at the root path.
            this._currentPath = "/";
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // The listing is loaded once, when the activity is created.
            _fileTable = new CSTableRow(Activity, FileManager.GetInstance().GetDir(_currentPath, FetchType.FetchIfNeed), false);
            ListAdapter = _fileTable;
        }

        /// <summary>
        /// Starts up the new activity/fragment depending on whether its single or multi pane mode
        /// </summary>
        private void ShowDetails(string dirPath)
        {
            // The root is already shown by this fragment, so selecting it does nothing.
            if (dirPath == "/")
            {
                return;
            }
            if (ClipboardManager.IsMultiFragment)
            {
                FileListFragment fileListFragment = FragmentManager.FindFragmentById(Resource.Id.fragment2) as FileListFragment;
                // The second pane is replaced only when it is missing or shows another path, which
                // avoids reloading the same directory.
                if(fileListFragment == null || fileListFragment.CurrentPath != dirPath)
                {
                    fileListFragment = new FileListFragment(dirPath);
                    Android.Support.V4.App.FragmentTransaction transaction = FragmentManager.BeginTransaction();
                    transaction.SetCustomAnimations(Android.Resource.Animation.FadeIn, Android.Resource.Animation.FadeOut);
                    transaction.Replace(Resource.Id.fragment2, fileListFragment, "fragmentList");
                    transaction.Commit();
                }
            }
            else
            {
                // In single-pane mode the directory opens in a new Main activity, passed through
                // the "location" extra.
                var intent = new Intent();
                intent.SetClass(this.Activity, typeof(Main));
                intent.PutExtra("location", dirPath);
                this.StartActivity(intent);
            }
        }

        public override void OnListItemClick(ListView parent, View view, int position, long id)
        {
            base.OnListItemClick(parent, view, position, id);
            FileSystemItem selectedFile = _fileTable.GetItem(position);

            if (ClipboardManager.MultiSelection)
            {
                // In multi-select mode a tap only records the selection and never opens anything.
                _fileTable.AddMultiPosition(position, selectedFile);
                return;
            }

            if (selectedFile.isDir())
            {
                var path = selectedFile.NativePath;
                ShowDetails(path);
                return;
            }

            string externalStoragePath = this.Activity.GetExternalFilesDir(null).AbsolutePath;
            if(!Directory.Exists(externalStoragePath))
            {
                Directory.CreateDirectory(externalStoragePath);
            }
            // The same concatenation BackgroundWork uses for downloads, so an earlier download of
            // this item is found here.
            string localFilePath = externalStoragePath + selectedFile;
            if (!System.IO.File.Exists(localFilePath))
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this.Activity);
                dialog.SetTitle(Resource.String.dialog_download_title);
                dialog.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                dialog.SetMessage(string.Format(base.Resources.GetText(Resource.String.dialog_download_message), Path.GetFileName(localFilePath)));
                dialog.SetCancelable(false);
                // Choosing No dismisses the dialog without downloading.
                dialog.SetNegativeButton(Resource.String.dialog_button_no, (object sender, DialogClickEventArgs args) => { });
                dialog.SetPositiveButton(Resource.String.dialog_button_yes, (object sender, DialogClickEventArgs args) =>
                {
                    // A new task is made for each download because an AsyncTask runs only once.
                    var bg = new BackgroundWork(BackgroundWork.DownloadWork);
                    bg.Execute(selectedFile.ToString());
                });
                dialog.Create().Show();
            }
            else
            {
                ClipboardManager.OpenFile(localFilePath);
            }
        }
    }
}
