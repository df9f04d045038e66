/*
 * Hosts the file browser. It reads the sort order from the default shared preferences, gives the
 * FileManager singleton its localized folder names, and shows a directory by swapping a
 * FileListFragment tagged "fragmentList" into the fragment container. Other methods find that
 * fragment by its tag to refresh it, to start a search in its current path and to walk up on Back.
 * Whether the layout shows a second list pane is stored in the static
 * ClipboardManager.IsMultiFragment, and this changes how Home, Back and the first directory load
 * behave. LoginActivity also reads and writes the PREFS_ keys.
 */
using System;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Preferences;
using Android.Util;
using Android.Graphics;
using Android.Views;
using Android.Support.V4.App;
using Android.Webkit;
using pelsaZo.necst;
using System.Collections.Generic;


namespace CloudStorage_Android {

    [Activity (Label = "@string/app_name", Icon = "@drawable/appicon", HardwareAccelerated = true)]
    [MetaData ("android.app.default_searchable", Value = "cloudstorage_android.SearchFileActivity")]
    public class Main : FragmentActivity {

        private const string LOGTAG = "Main";

        public const string PREFS_SORT = "lstSort";
        public const string PREFS_SAVE_USER = "chkSaveUser";
        public const string PREFS_SAVE_PWD = "chkSavePassword";
        public const string PREFS_AUTO_LOGIN = "chkAutoConnect";
        public const string PREFS_USER = "user";
        public const string PREFS_PWD = "pwd";
        public const string LocationPath = "location";

        private ISharedPreferences mSettings;
        private IMenu curentMenu;

        /// <summary>
        /// Set after the first Back press at the top level, so that the next Back reaches the base
        /// class; LoadDir clears it.
        /// </summary>
        private bool isExiting;



        protected override void OnCreate (Bundle savedInstanceState) {
            base.OnCreate (savedInstanceState);

            // Before Honeycomb the theme and the no-title request must come before SetContentView,
            // and the header image then serves as the way back to the root.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {
                this.SetTheme(Android.Resource.Style.ThemeBlack);
                RequestWindowFeature (WindowFeatures.NoTitle);
            }
         
            SetContentView (Resource.Layout.Main);

            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb) {
                ImageView btBackheader = FindViewById<ImageView> (Resource.Id.ibBackpath);
                btBackheader.Click += ((sender, e) => {
                    LoadDir ("/");
                });
            }

            ClipboardManager.CurrentAppContext = this;

            // Get Shared preferences
            mSettings = PreferenceManager.GetDefaultSharedPreferences(BaseContext);

            string sort = this.mSettings.GetString (PREFS_SORT, "0");
            // Int32.Parse throws on a value that is not a number; when the key is missing, the
            // default "0" gives sort type 0.
            int sortType = Int32.Parse (sort);


            // Retrieve Private and Public Folder names
            FileManager fileManager = FileManager.GetInstance ();
            fileManager.PrivateFolderName = this.Resources.GetString (Resource.String.privateFolderName);
            fileManager.SharedFolderName = this.Resources.GetString (Resource.String.publicFolderName);
            fileManager.SharedWithmeFolderName = this.Resources.GetString (Resource.String.publicWithMeFolderName);
            // Maps each folder name to its description. If two of the name resources were equal,
            // the collection initializer would throw on the duplicate key.
            fileManager.TranslationFolders = new Dictionary<string, string> () {
                {this.Resources.GetString (Resource.String.privateFolderName), this.Resources.GetString(Resource.String.privateFolderDescription)},
                {this.Resources.GetString (Resource.String.publicFolderName), this.Resources.GetString(Resource.String.publicFolderDescription)},
                {this.Resources.GetString (Resource.String.publicWithMeFolderName), this.Resources.GetString(Resource.String.publicWithmeFolderDescription)}
            };

            fileManager.setSortType (sortType);

            isExiting = false;

            View oFragmentContainer = FindViewById (Resource.Id.fragmentSearchListView);
            // True only when the layout has the search list container and it is visible; a layout
            // without that view runs in single-pane mode.
            ClipboardManager.IsMultiFragment = oFragmentContainer != null && oFragmentContainer.Visibility == ViewStates.Visible;

            TextView titlePath = FindViewById<TextView> (Resource.Id.txtCurrentPath);
            titlePath.SetText ("/", TextView.BufferType.Normal);
            RegisterForContextMenu (FindViewById (Resource.Id.fragmentContainer));

            // Check whether we're recreating a previously destroyed instance
            if (savedInstanceState == null) {
                // The start directory is loaded only on a fresh start, since on recreation the
                // fragment manager restores the shown fragments. With no location extra the path
                // is "/": a two-pane layout then loads nothing here, while a single-pane one shows
                // the root. Any other path is loaded in both layouts.
                string intentPath = this.Intent == null ? "/" : (this.Intent.GetStringExtra (LocationPath) ?? "/");
                if(intentPath!="/" || !ClipboardManager.IsMultiFragment)
                    LoadDir (intentPath);
            }

            WebView webView = FindViewById<WebView> (Resource.Id.webLoaderDocument);
            webView.SetWebViewClient (new WebClientLoadOnBrowser (this));
            webView.Settings.JavaScriptEnabled = true;
            webView.Settings.LoadsImagesAutomatically = true;
            webView.Settings.SetRenderPriority (WebSettings.RenderPriority.High);
            webView.Settings.SetAppCacheEnabled (true);

            ClipboardManager.ReturnIntent = null;
        }


        /// <summary>
        /// Gaining focus sets the loader web view's layout height to zero; losing focus returns
        /// with no change.
        /// </summary>
        public override void OnWindowFocusChanged(bool hasFocus) {
            base.OnWindowFocusChanged(hasFocus);
            if (!hasFocus) {
                return;
            }
            
            WebView webView = FindViewById<WebView> (Resource.Id.webLoaderDocument);
            webView.LayoutParameters.Height = 0;
        }

        protected override void OnNewIntent(Intent intent){
            base.OnNewIntent (intent);
            // curentMenu is set in OnCreateOptionsMenu, so this assumes the menu was created
            // before a new intent arrives.
            if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb) {
                var item = curentMenu.FindItem (Resource.Id.metSearch);
                var searchView = item.ActionView as Android.Widget.SearchView;
                searchView.Iconified = true;
            }
        }

        public override bool OnSearchRequested() {
            FileListFragment fragment = SupportFragmentManager.FindFragmentByTag ("fragmentList") as FileListFragment;
            if (fragment == null)
                return false;

            Bundle appdata = new Bundle ();
            appdata.PutString ("SEARCH_PATH", fragment.CurrentPath);
            // The current path travels in the search app data under SEARCH_PATH; returning false
            // tells the system that no search was started.
            this.StartSearch (null, false, appdata, false);

            return true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu) {
            base.OnCreateOptionsMenu(menu);
            this.curentMenu = menu;
            this.MenuInflater.Inflate(Resource.Menu.MenuCloudStorage, menu);

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb) {
                var searchManager = (SearchManager)GetSystemService (Context.SearchService);
                var searchItem = menu.FindItem (Resource.Id.metSearch);
                var searchView = searchItem.ActionView as Android.Widget.SearchView;
                    searchView.SetSearchableInfo (
                        searchManager.GetSearchableInfo (ComponentName));
                searchView.Iconified = true;
            }

            return true;            
        }

        public override bool OnOptionsItemSelected(IMenuItem item) {
            switch (item.ItemId) {
                case Android.Resource.Id.Home:
                    // In two-pane mode Home is left to the base class; in single-pane mode it
                    // loads the root.
                    if (ClipboardManager.IsMultiFragment)
                        return base.OnOptionsItemSelected (item);

                    LoadDir("/");
                    break;

                case Resource.Id.metSearch:
                    OnSearchRequested ();
                    break;

                case Resource.Id.metSettings:
                    Intent myIntent = new Intent(BaseContext, typeof(Preferences));
                    this.StartActivity(myIntent);
                    break;

                default:
                    return base.OnOptionsItemSelected (item);
            }

            return true;
        }
            

        public void LoadDir(String path) {
            // Replacing under the tag "fragmentList" keeps a single list fragment, which
            // OnSearchRequested, RefreshView and OnKeyDown find by that tag.
            SupportFragmentManager.BeginTransaction ()
                .SetCustomAnimations (Android.Resource.Animation.SlideInLeft, Android.Resource.Animation.SlideOutRight)
                .Replace (Resource.Id.fragmentContainer, new FileListFragment(path), "fragmentList")
                .Commit ();

            // Any navigation cancels a pending exit, so Back must again be pressed twice at the
            // top.
            this.isExiting = false;
        }


        /// <summary>
        /// Refreshes both panes when present: the search-result list in two-pane layouts and the
        /// main list. Either one that is missing is skipped.
        /// </summary>
        public void RefreshView() {
            // Refresh view if is new container (from search)
            FileListFragment oNewFrag = SupportFragmentManager.FindFragmentById(Resource.Id.fragmentSearchListView) as FileListFragment;
            if (oNewFrag != null) {
                oNewFrag.RefreshCurrentDir ();
            }


            FileListFragment filesFrag = SupportFragmentManager.FindFragmentByTag ("fragmentList") as FileListFragment;
            if (filesFrag != null)
                filesFrag.RefreshCurrentDir();
        }


        public override bool OnKeyDown (Keycode keyCode, KeyEvent e) {
            // In single-pane mode Back first tries to go up one directory, and the key is consumed
            // if NavigateUpDirectory returns true. Otherwise the first press only shows a toast
            // and sets isExiting, and the next press falls through to the base class.
            if (keyCode == Keycode.Back && !ClipboardManager.IsMultiFragment && !isExiting) {
                FileListFragment filesFrag = SupportFragmentManager.FindFragmentByTag ("fragmentList") as FileListFragment;
                if (filesFrag != null && filesFrag.NavigateUpDirectory ())
                    return true;

                Toast.MakeText (this, Resources.GetString (Resource.String.ExitApp), ToastLength.Short).Show ();
                isExiting = true;
                return true;
            }

            return base.OnKeyDown (keyCode, e);
        }
    }
}
