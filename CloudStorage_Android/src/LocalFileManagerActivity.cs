/*
 * Lets the user browse local storage, starting at an optional START_PATH or at /sdcard, and either
 * pick an existing file or type a new name in the current folder. The result is set to Canceled at
 * the start and replaced only on success. Picking a file returns its file URI as the intent data,
 * while the create panel returns RESULT_PATH as the current folder plus the typed name. getDir
 * rebuilds the list for a folder and keeps full paths in a separate list indexed like the visible
 * rows; lastPositions lets a return to a parent folder reselect the row that was opened.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace CloudStorage_Android
{
	[Activity (Label = "@string/act_file_explorer_title", MainLauncher=false, Theme="@android:style/Theme.Dialog")]		
	[IntentFilter(new String[] { "android.intent.action.GET_CONTENT" },
		            Categories = new String[] { "android.intent.category.DEFAULT" },
		            DataMimeType = "file/*",
		            Label="@string/int_file_explorer", DataHost="@string/app_name")]
	public class LocalFileManagerActivity : ListActivity
	{
		private const String LOGTAG = "LocalFileManager";
		private const String ROOT = "/sdcard";
		public const String START_PATH = "START_PATH";
		public const String RESULT_PATH = "RESULT_PAT";
		public const String SELECTION_MODE = "SELECTION_MODE";
        public enum SelectionMode {MODE_CREATE, MODE_OPEN}
		private string currentPath = ROOT;
        // Row index last opened in each folder, keyed by folder path; only the first opening per
        // folder is stored, because the ContainsKey check skips later ones.
        private Dictionary<String, int> lastPositions = new Dictionary<String, int>();
		// Full paths of the rows, at the same index as mList, which OnListItemClick relies on.
		List<string> path = null;
		TextView myPath;
		EditText mFileName;
		List<FileItem> mList;
		Button selectButton;
		LinearLayout layoutSelect;
		LinearLayout layoutCreate;
		InputMethodManager inputManager;
		// Parent of the folder most recently shown below the storage root, used by Back and by
		// getDir; it is not cleared when the root itself is shown.
		String parentPath;
		SelectionMode selectionMode = SelectionMode.MODE_CREATE;
        private Java.IO.File selectedFile;
		
		private String startPath;
		
		struct FileItem
		{
			/// <summary>
			/// Text shown in the row: the file name only, or "../" for the parent row.
			/// </summary>
			public string path;
			public int image;
		}
		
		protected override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);

			mList = new List<FileItem>();
			
			// Set first so that leaving without confirming hands back Canceled.
			SetResult (Result.Canceled, this.Intent);
			
			SetContentView (Resource.Layout.layout_filemanager);
			
       ListAdapter = new TableRow (this, mList); 
			
			myPath = (TextView)FindViewById (Resource.Id.path);
			mFileName = (EditText)FindViewById (Resource.Id.fdEditTextFile);
			inputManager = (InputMethodManager)GetSystemService (Context.InputMethodService);
			
			selectButton = (Button)FindViewById (Resource.Id.buttonConfirm);
			selectButton.Enabled = false;
			// Enabled only after a file row is clicked; folder clicks, Back and panel switches
			// disable it again.
			selectButton.Click += delegate {
                if (selectedFile != null)
                {
                    Android.Net.Uri uri = Android.Net.Uri.FromFile(new Java.IO.File(selectedFile.Path));
                    this.Intent.SetData(uri);
                    SetResult(Result.Ok, this.Intent);
                    Finish();
                }
			};
			
			Button newDirButton = (Button)FindViewById (Resource.Id.buttonCreateFolder);
			newDirButton.Click += delegate(object sender, EventArgs e) {
				setCreateVisible ((View)sender);
				mFileName.Text = "";
				mFileName.RequestFocus();
			};
			
			// The mode arrives as an int extra and defaults to MODE_CREATE; MODE_OPEN disables
			// creating a new folder.
			selectionMode = (SelectionMode) Enum.ToObject(typeof(SelectionMode), Intent.GetIntExtra(SELECTION_MODE, (int)SelectionMode.MODE_CREATE));
			if(selectionMode == SelectionMode.MODE_OPEN) {
				newDirButton.Enabled = false;
			}
			
			layoutSelect = (LinearLayout)FindViewById (Resource.Id.layoutSelect);
			layoutCreate = (LinearLayout)FindViewById (Resource.Id.layoutCreate);
			layoutCreate.Visibility = ViewStates.Gone;
			
			Button cancel = (Button)FindViewById (Resource.Id.buttonCancel);
			cancel.Click += delegate(object sender, EventArgs e) {
				setSelectVisible ((View)sender);
			};
			
			Button confirm = (Button)FindViewById (Resource.Id.buttonCreate);
			confirm.Click += delegate {
				if (mFileName.Text.Length > 0) {
					// An empty name is ignored and the activity stays open.
					Intent.PutExtra (RESULT_PATH, currentPath + "/" + mFileName.Text);
					SetResult (Result.Ok, this.Intent);
          Finish();
				}
			};

			startPath = Intent.GetStringExtra(START_PATH);

			if(startPath != null) {
				getDir(startPath);
			} else {
				getDir(startPath = ROOT);
			}
		}

		// sets the current directory to the top & populates with contents
		private void getDir (String dirPath)
		{
			// Moving up means the new path is shorter. The saved row is looked up under parentPath
			// before getDirImpl replaces that field, and it is applied only when moving up. For
			// example, going from /sdcard/Music back to /sdcard reselects the row of Music saved
			// when it was opened.
			bool moveToTop = dirPath.Length < currentPath.Length;
			
			int position = parentPath != null && lastPositions.ContainsKey(parentPath) ? lastPositions[parentPath]: -1;

			getDirImpl(dirPath);

        if(position >= 0){
					if(moveToTop) {
						ListView.SetSelection(position);
					}
				}
		}
		
		// creates a file explorer view
		private void getDirImpl (String dirPath)
		{
			currentPath = dirPath;

			path = new List<string>();
			mList = new List<FileItem>();

			Java.IO.File f = new Java.IO.File(currentPath); 
			Java.IO.File[] files = f.ListFiles();
			
			// A folder that cannot be listed, where ListFiles returns null, falls back to ROOT; if
			// that also fails, the list shows no entries.
			if (files == null){
				currentPath = ROOT;
				f = new Java.IO.File(currentPath); 
				files = f.ListFiles();
			}
			
			myPath.Text = currentPath;

			// The parent row appears only below the storage root. "/sdcard/Music" leaves "/music"
			// once ROOT is removed, length 6, so ".." is added; "/sdcard" leaves an empty string
			// and gets no parent row.
			if (currentPath.ToLower().Replace(ROOT,"").Length > 1){
				addItem("..", Resource.Drawable.icon_folder_up);
				path.Add(f.Parent);
				parentPath = f.Parent;
			}

			foreach (Java.IO.File file in files ?? new Java.IO.File[0])
			{
				if (file.IsDirectory){
					addItem(file.Name, Resource.Drawable.icon_folder_up);
					path.Add(file.Path);
				}
				else
				{
					addItem(file.Name, Resource.Drawable.icon_file);
					path.Add(file.Path);
				}
			}

            // A new adapter over the freshly built mList replaces the previous one, so the list
            // shows the new folder.
            TableRow adapter = new TableRow(this, mList);
            adapter.NotifyDataSetChanged();
            ListAdapter = adapter;
		}

		// adds a row to the list
		private void addItem (String fileName, int imageId)
		{
			FileItem item = new FileItem();
			item.image = imageId;
			item.path = (fileName == "..") ? "../" : fileName;
			mList.Add(item);
		}

		protected override void OnListItemClick (ListView parent, View view, int position, long id)
		{
			// position indexes the path list, so the ".." row opens the parent folder like any
			// other directory.
			Java.IO.File file = new Java.IO.File (path [position]);
			setSelectVisible(view);
			if (file.IsDirectory) {
				selectButton.Enabled = false;
				if(file.CanRead())
				{
					// Records the opened row under the folder being left, so getDir can reselect
					// it on the way back.
					if(!lastPositions.ContainsKey(currentPath)) {
						lastPositions.Add(currentPath, position);
					}
					getDir (path [position]);
				}
				else {
					// An unreadable folder is not opened; only a dialog is shown.
					new AlertDialog.Builder (this)
					.SetIcon (Resource.Drawable.icon)
					.SetTitle ("[" + file.Name + "] " +GetText (Resource.String.lo_cant_read_folder))
					.SetPositiveButton (Android.Resource.String.Ok, OkSettingsClicked)
					.Show ();
				}
			} else {
                // A file is only marked here; the result is sent when the select button is
                // pressed.
                selectedFile = file;
                view.Selected = true;
				selectButton.Enabled = true;
			}
		}
			
		void OkSettingsClicked (Object sender, DialogClickEventArgs e)
		{
			
		}
			
		public override bool OnKeyDown (Keycode keycode, KeyEvent e)
		{
			// Back first closes the create panel. Otherwise it climbs to parentPath while the
			// current folder is deeper than startPath, and only at startPath falls through to the
			// default handling. Example: startPath "/sdcard" and current folder "/sdcard/Music"
			// leave "/music", longer than one character, so Back goes up.
			if (keycode == Keycode.Back ){
				selectButton.Enabled = false;
				if (layoutCreate.Visibility == ViewStates.Visible) {
					layoutCreate.Visibility = ViewStates.Gone;
					layoutSelect.Visibility = ViewStates.Visible;
				}else if ( currentPath.ToLower().Replace(startPath.ToLower(),"").Length > 1){
					getDir(parentPath);
					return true;
				}else{
					return base.OnKeyDown(keycode, e);
				}
			return true;
			}
			return base.OnKeyDown(keycode, e);
		}
		
		// Shows the create panel in place of the select panel, hides the keyboard for the given
		// view's window and disables selecting.
		private void setCreateVisible(View v){
			layoutCreate.Visibility = ViewStates.Visible;
			layoutSelect.Visibility = ViewStates.Gone;
				
			inputManager.HideSoftInputFromWindow(v.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
			selectButton.Enabled = false;
		}
		
		// Returns to the select panel; selectedFile is kept, but the select button stays disabled
		// until another file row is clicked.
		private void setSelectVisible(View v){
			layoutCreate.Visibility = ViewStates.Gone;
			layoutSelect.Visibility = ViewStates.Visible;
				
			inputManager.HideSoftInputFromWindow(v.WindowToken, Android.Views.InputMethods.HideSoftInputFlags.None);
			
			selectButton.Enabled = false;
		}
		
		// holds image view & text view
        internal class ViewHolder : Java.Lang.Object
        {
            public TextView topView;
            public ImageView icon;
        }
		
        // create a new ArrayAdapter
        private class TableRow : ArrayAdapter<FileItem>
        {
            private List<LocalFileManagerActivity.FileItem> objects;
            public TableRow(Context c, List<LocalFileManagerActivity.FileItem> objects) : base(c, Resource.Layout.listitem, objects)
            {
                this.objects = objects;
            }

            // returns a view for each object in the list
            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // Rows are inflated only when no recycled view is passed in; a recycled view
                // carries its ViewHolder in Tag, so the child views are looked up once per row
                // view.
                ViewHolder holder;
                FileItem fi = objects[position];
    
                if (convertView == null)
                {
                    LayoutInflater vi = (LayoutInflater)this.Context.GetSystemService (Context.LayoutInflaterService);
                    convertView = vi.Inflate(Resource.Layout.layout_filemanager_row, parent, false);

                    holder = new ViewHolder();
                    holder.topView = (TextView)convertView.FindViewById(Resource.Id.filemanagerrowfilename);
                    holder.icon = (ImageView)convertView.FindViewById(Resource.Id.filemanagerrowimage1);
                    convertView.Tag = holder;
                }
                else
                {
                    holder = (ViewHolder)convertView.Tag;
                }
                //set row data
                holder.icon.SetImageResource(fi.image);
                holder.topView.Text = fi.path;
    
                return convertView;
            }
        }
	}
}
