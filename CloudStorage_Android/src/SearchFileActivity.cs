/*
 * Runs a search for files below a folder and lists the matches. Picking a folder reopens the main
 * browser at that folder; picking a file opens its local copy, or asks whether to download it
 * first. The folder searched comes from the search intent's app data bundle when one is present,
 * otherwise from the shared current directory held in ClipboardManager. The list adapter is built
 * only when the search returned at least one item.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.IO;
using pelsaZo;

/// <summary>
/// See:
/// http://developer.android.com/guide/topics/search/search-dialog.html
/// </summary>
namespace CloudStorage_Android
{
    [Activity(Label = "@string/act_search_label", Theme = "@android:style/Theme.Holo.DialogWhenLarge")]
    [MetaData("android.app.searchable", Resource = "@xml/searchable")]
    [IntentFilter(new[] { Intent.ActionSearch })]
    public class SearchFileActivity : ListActivity
    {
        private const string LOGTAG = "SearchFileActivity";
        public const string SearchPath = "SEARCH_PATH";

        private CSTableRow _fileTable;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Before Honeycomb, or in the multi-fragment layout, the title bar is removed;
            // otherwise the action bar gets an Up button.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb || ClipboardManager.IsMultiFragment)
            {
                RequestWindowFeature(WindowFeatures.NoTitle);
            }
            else
            {
                // Display Up Button in Action Menu
                ActionBar.SetDisplayHomeAsUpEnabled(true);
            }

            SetContentView(Resource.Layout.SearchFileActivity_browse);

            // Only a search intent runs a query; any other launch leaves the list empty and
            // _fileTable null.
            if (Intent.ActionSearch.Equals(Intent.Action))
            {
                string searchPath = ClipboardManager.CurrentDirectoryPath;
                string query = Intent.GetStringExtra(SearchManager.Query);
                Bundle appData = Intent.GetBundleExtra(SearchManager.AppData);
                if (appData != null)
                {
                    // The folder passed in the search's app data bundle replaces the shared
                    // current directory as the place to search.
                    searchPath = appData.GetString(SearchPath);
                }

                List<FileSystemItem> fileSearched = FileManager.GetInstance().SearchInDirectory(searchPath, query);

                // With no matches, no adapter is set and _fileTable stays null.
                if (fileSearched.Count > 0)
                {
                    _fileTable = new CSTableRow(this, fileSearched, false);
                    ListAdapter = _fileTable;
                }
            }
        }

        protected override void OnListItemClick(ListView l, View v, int position, long id)
        {
            base.OnListItemClick(l, v, position, id);

            FileSystemItem selectedFile = _fileTable.GetItem(position);

            // Listener when you click name in list
            if (selectedFile.isDir())
            {
                string selectedPath = selectedFile.NativePath;

                var dirIntent = new Intent(this, typeof(Main));
                try
                {
                    // A newly built intent usually has no extras bundle, so Extras is null and the
                    // catch stores the location with PutExtra instead.
                    dirIntent.Extras.PutString("location", selectedPath);
                }
                catch (Exception)
                {
                    dirIntent.PutExtra("location", selectedPath); // for Android API 4.2.2
                }
                // NewTask with ClearTop brings a running Main forward and drops the activities
                // above it.
                dirIntent.AddFlags(ActivityFlags.NewTask | ActivityFlags.ClearTop);
                StartActivity(dirIntent);
            }
            else
            {
                // Open the file
                var sdDir = GetExternalFilesDir(null).AbsolutePath;
                // The local copy of a file is looked up under the app's external files folder,
                // which is created first if it is missing.
                if (!Directory.Exists(sdDir))
                {
                    Directory.CreateDirectory(sdDir);
                }

                // The local path is that folder followed by the item's string form; if nothing
                // exists there, the user is asked whether to download it.
                var filePath = sdDir + selectedFile;
                if (!File.Exists(filePath))
                {
                    var dialog = new AlertDialog.Builder(this);
                    dialog.SetTitle(Resource.String.title_download_confirm);
                    dialog.SetIcon(Android.Resource.Drawable.IcDialogInfo);
                    dialog.SetMessage(string.Format(Resources.GetText(Resource.String.content_download_confirm), Path.GetFileName(filePath)));
                    dialog.SetCancelable(false);
                    dialog.SetNegativeButton(Resource.String.string_no, (sender, args) => { Finish(); });
                    // The download starts only on Yes; either answer then closes the search screen.
                    dialog.SetPositiveButton(Resource.String.string_yes, 
                        (sender, args) => { new BackgroundWork(BackgroundWork.DownloadWork).Execute(selectedFile.ToString()); Finish(); }
                    );
                    dialog.Create().Show();
                    return;
                }
                else
                {
                    ClipboardManager.OpenFile(filePath);
                }
            }
            // Every click closes the search screen once it navigated or opened the file; the
            // download question closes it when answered.
            Finish();
        }
    }
}
