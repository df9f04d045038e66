/*
 * Shows one remote folder as a list and runs file actions on it: open, download, rename, delete,
 * cut and paste, share, create folder and upload. The list is first filled from FileManager's
 * listing without fetching, then RefreshCurrentDir starts a background refresh whose result
 * refills the same adapter on the UI thread. Every change is started as a BackgroundWork task
 * whose finish handler triggers another refresh. Context-menu choices go through ClipboardManager
 * flags set when the menu is built, so OnCreateContextMenu must run before OnContextItemSelected
 * for the same item.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Database;
using System.Linq;
using Android.Text;
using Android.Text.Method;

using Android.Support.V4.Widget;
using Android.Support.V4.App;

namespace CloudStorage_Android
{
	public class FileListFragment : Android.Support.V4.App.ListFragment {

		private const string LOGTAG = "FileListFragment";

		const int PickMediaRequest = 1;
		const int PickFileRequest = 2;
		
		/// <summary>
		/// Item the context menu acts on; it is set when the menu is built and set again when an
		/// entry is chosen, and dialog callbacks read it later, after the user confirms.
		/// </summary>
		pelsaZo.FileSystemItem _selectedItem;
		/// <summary>
		/// Adapter behind the list; it is created in OnActivityCreated, so list clicks, context
		/// menus and refreshes all need that method to have run first.
		/// </summary>
		CSTableRow _fileTable;

		string _currentPath;
		/// <summary>
		/// Holds only the most recent refresh task; older tasks keep running, and OnFilesRefreshed
		/// drops any result that is not for the current path.
		/// </summary>
		BackgroundWork _refreshTask;

		public string CurrentPath {
			get { return _currentPath; }
		}

		public FileListFragment(string path) {
			_currentPath = path;
		}

		/// <summary>
		/// The default constructor opens the root "/", which is also the path compared against
		/// throughout to pick root-only behaviour.
		/// </summary>
		public FileListFragment() : this("/") {
		}

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

			// The saved path wins over the constructor argument, so a recreated fragment reopens
			// the folder it was showing.
			if(savedInstanceState != null) {
				_currentPath = savedInstanceState.GetString("currentPath");
			}

			// The root fragment gets no options menu, so create folder, upload and refresh are
			// offered only inside a folder.
			if(_currentPath != "/") {
				SetHasOptionsMenu(true);
			}
		}
			
		public override void OnActivityCreated(Bundle savedInstanceState) {
			base.OnActivityCreated(savedInstanceState);

			if(savedInstanceState != null) {
				_currentPath = savedInstanceState.GetString("currentPath");
			}
			
			// Fills the list at once from GetFilesInFolder with FetchType.NeverFetch; the refresh
			// below then replaces these rows.
			_fileTable = new CSTableRow(Activity, GetFilesInFolder(_currentPath), false);
			ListAdapter = _fileTable;

			RefreshCurrentDir();

			// Publishes this folder in ClipboardManager as the current directory for shared use.
			ClipboardManager.CurrentDirectoryPath = _currentPath;

			Activity.FindViewById<TextView>(Resource.Id.pathText).SetText(_currentPath, TextView.BufferType.Normal);

			RegisterForContextMenu(ListView);

			// The Up button shows in single-fragment mode for any non-root path, and in
			// multi-fragment mode only below the first level, e.g. "/a/b" splits into 3 parts,
			// while "/a" gives 2 and shows no Up.
			if(Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.Honeycomb)
				Activity.ActionBar.SetDisplayHomeAsUpEnabled((!ClipboardManager.IsMultiFragment && _currentPath != "/") ||
					(ClipboardManager.IsMultiFragment && _currentPath.Split('/').Count() > 2));
		}

		public override void OnSaveInstanceState(Bundle outState) {
			base.OnSaveInstanceState(outState);

			outState.PutString("currentPath", _currentPath);
		}

		/// <summary>
		/// Runs when a refresh task finishes, which may be off the UI thread, so the adapter refill
		/// is posted with RunOnUiThread. Results for another path, or arriving after the fragment
		/// has left its activity, are dropped.
		/// </summary>
		void OnFilesRefreshed(string refreshPath) {
			if(refreshPath != _currentPath || Activity == null)
				return;

			Activity.RunOnUiThread(() => {
				_fileTable.Refill(GetFilesInFolder(_currentPath));
			});
		}

		void ShowDetails(string dirPath) {
			((Main)Activity).LoadDir(dirPath);
		}

		public override void OnListItemClick(ListView parent, View view, int position, long id)
		{
			base.OnListItemClick(parent, view, position, id);
			var selectedFile = _fileTable.GetItem(position);

			// In multi-selection mode a tap only adds the row to the selection and never opens or
			// navigates.
			if(ClipboardManager.MultiSelection) {
				_fileTable.AddMultiPosition(position, selectedFile);
				return;
			}

			// Folders, including the back entry, navigate through the Main activity using the
			// item's NativePath.
			if(selectedFile.isDir()) {
				var selectedPath = selectedFile.NativePath;
				ShowDetails(selectedPath);
				return;
			}

			var localCacheDirRoot = Activity.GetExternalFilesDir(null).AbsolutePath;
			if(!Directory.Exists(localCacheDirRoot)) {
				Directory.CreateDirectory(localCacheDirRoot);
			}

			// The cache path is the external files directory with the item's string form appended
			// directly, with no separator added, so the local copy mirrors the remote layout.
			var localFilePath = localCacheDirRoot + selectedFile.ToString();

			// If no local copy exists the user is asked to download it first; the file is not
			// opened after the download, so a second tap opens it.
			if(!File.Exists(localFilePath)) {
				var dialog = new AlertDialog.Builder(Activity);
				dialog.SetTitle(Resource.String.no_local_file_exists_title);
				dialog.SetIcon(Android.Resource.Drawable.IcDialogInfo);
				dialog.SetMessage(string.Format(Resources.GetText(Resource.String.no_local_file_exists_fmt),
					Path.GetFileName(localFilePath)));
				dialog.SetCancelable(false);

				dialog.SetNegativeButton(Resource.String.no_local_file_exists_cancel, (object sender, DialogClickEventArgs args) => {});
				dialog.SetPositiveButton(Resource.String.no_local_file_exists_download, (object sender, DialogClickEventArgs args) => {
					var downloadFile = new BackgroundWork(BackgroundWork.DownloadWork);
					downloadFile.Execute(selectedFile.ToString());
				});
				dialog.Create().Show();
				return;
			}

			ClipboardManager.OpenFile(localFilePath);
		}

		public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) {
			base.OnCreateContextMenu(menu, v, menuInfo);

			var fileManager = FileManager.GetInstance();

			var info = (AdapterView.AdapterContextMenuInfo)menuInfo;

			_selectedItem = _fileTable.GetItem(info.Position);
			// Reset on every menu build so a flag left by an earlier root menu does not redirect
			// this one.
			ClipboardManager.IsContextOnRootFragment = false;

			// The root list has its own menu where only paste is offered, and only when the
			// clipboard holds something and the target is not a shared path.
			if(_currentPath == "/") {
				Activity.MenuInflater.Inflate(Resource.Menu.contextual_root, menu);
				menu.SetHeaderTitle(Resource.String.context_menu_title_directory);

				menu.FindItem(Resource.Id.move_file).SetEnabled(!fileManager.IsSharedPath(_selectedItem) &&
					ClipboardManager.SelectedFiles.Count > 0);

				// True only for the root list in multi-fragment mode, which sends the later
				// selection to OnRootContextItemSelected.
				ClipboardManager.IsContextOnRootFragment = ClipboardManager.IsMultiFragment;
			}
			else if(fileManager.isDirectory(_selectedItem)) {
				Activity.MenuInflater.Inflate(Resource.Menu.contextual_directory, menu);
				menu.SetHeaderTitle(Resource.String.context_menu_title_directory);

				// Rename, delete, cut, share and paste are all disabled for shared paths and root
				// folders; paste also needs a non-empty clipboard.
				menu.FindItem(Resource.Id.rename).SetEnabled(!fileManager.IsSharedPath(_selectedItem) && !fileManager.IsRootFolder(_selectedItem));
				menu.FindItem(Resource.Id.delete).SetEnabled(!fileManager.IsSharedPath(_selectedItem) && !fileManager.IsRootFolder(_selectedItem));
				menu.FindItem(Resource.Id.cut_file).SetEnabled(!fileManager.IsSharedPath(_selectedItem) && !fileManager.IsRootFolder(_selectedItem));
				menu.FindItem(Resource.Id.share_file).SetEnabled(!fileManager.IsSharedPath(_selectedItem) && !fileManager.IsRootFolder(_selectedItem));
				menu.FindItem(Resource.Id.move_file).SetEnabled(!fileManager.IsSharedPath(_selectedItem) && !fileManager.IsRootFolder(_selectedItem) &&
					ClipboardManager.SelectedFiles.Count > 0);
			}
			else {
				Activity.MenuInflater.Inflate(Resource.Menu.contextual_file, menu);
				menu.SetHeaderTitle(Resource.String.context_menu_title_file);

				// Files only lose their actions when they lie under a shared path.
				menu.FindItem(Resource.Id.host_rename_share).SetEnabled(!fileManager.IsSharedPath(_selectedItem));
				menu.FindItem(Resource.Id.host_delete_share).SetEnabled(!fileManager.IsSharedPath(_selectedItem));
				menu.FindItem(Resource.Id.host_cut_share).SetEnabled(!fileManager.IsSharedPath(_selectedItem));
				menu.FindItem(Resource.Id.host_share).SetEnabled(!fileManager.IsSharedPath(_selectedItem));
			}
		}

		/// <summary>
		/// Handles the root menu, where only paste is acted on. The item is fetched again from the
		/// menu's own position.
		/// </summary>
		bool OnRootContextItemSelected(IMenuItem item) {
			var info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
			_selectedItem = _fileTable.GetItem(info.Position);

			switch(item.ItemId) {
			case Resource.Id.move_file:// paste file
				// Only the first clipboard entry is moved, into the folder that was long-pressed.
				string fileToMove = ClipboardManager.SelectedFiles.First().ToString();
				// Checks whether the target folder already has an entry with the moved file's
				// name; if so the move runs only after the user confirms.
				if(FileManager.GetInstance().ContainsFile(_selectedItem.ToString(), Path.GetFileName(fileToMove))) {
					var dialog = new AlertDialog.Builder(Activity);
					dialog.SetTitle(Resource.String.file_exists_title);
					dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
					dialog.SetMessage(Resources.GetString(Resource.String.file_exists_msg));
					dialog.SetCancelable(true);
					dialog.SetNegativeButton(Resource.String.cancel_dialog_action, (object sender, DialogClickEventArgs args) => {});
					dialog.SetPositiveButton(Resource.String.continue_dialog_action, (object sender, DialogClickEventArgs args) => {
						// The clipboard is cleared before the move starts, in both branches.
						ClipboardManager.SelectedFiles.Clear();

						var copyFiles = new BackgroundWork(BackgroundWork.MoveWork);
						copyFiles.OnSingleFileTaskFinish += OnTaskFinished;
						copyFiles.Execute(fileToMove, _selectedItem.ToString());
					});
					var alert = dialog.Create();
					alert.Window.SetSoftInputMode(SoftInput.StateHidden);
					alert.Show();
				} else {
					ClipboardManager.SelectedFiles.Clear();

					var copyFiles = new BackgroundWork(BackgroundWork.MoveWork);
					copyFiles.OnSingleFileTaskFinish += OnTaskFinished;
					copyFiles.Execute(fileToMove, _selectedItem.ToString());
				}

				return true;
			default:
				return base.OnContextItemSelected(item);
			}
		}

		/// <summary>
		/// Handles the file and folder menus built outside the root list; cut adds to the
		/// clipboard, and the other actions start background work or a new activity.
		/// </summary>
		bool OnFragmentContextItemSelected(IMenuItem item) {
			var info = (AdapterView.AdapterContextMenuInfo)item.MenuInfo;
			_selectedItem = _fileTable.GetItem(info.Position);

			switch(item.ItemId) {
			case Resource.Id.delete:
			case Resource.Id.host_delete_share:
				var deleteAlert = new AlertDialog.Builder(Activity);
				deleteAlert.SetTitle(Resource.String.delete_title);
				deleteAlert.SetIcon(Android.Resource.Drawable.IcDialogAlert);
				// Both branches use the same format string with the item's name.
				deleteAlert.SetMessage(_selectedItem.isFile() ? string.Format(Resources.GetString(Resource.String.delete_single_file_msg),
					_selectedItem.Name) : string.Format(Resources.GetString(Resource.String.delete_single_file_msg), _selectedItem.Name));
				deleteAlert.SetCancelable(true);
				deleteAlert.SetNegativeButton(Resource.String.cancel_dialog_action, (object sender, DialogClickEventArgs args) => {});
				deleteAlert.SetPositiveButton(Resource.String.delete_dialog_action, (object sender, DialogClickEventArgs args) => {
					var deleteSingleFile = new BackgroundWork(BackgroundWork.DeleteWork);
					deleteSingleFile.OnSingleFileTaskFinish += OnTaskFinished;
					deleteSingleFile.Execute(_selectedItem.ToString());					
				});
				deleteAlert.Show();
				return true;
			case Resource.Id.rename:
			case Resource.Id.host_rename_share:
				// The full path is captured now so the later callbacks rename this item even if
				// _selectedItem changes meanwhile.
				var fileName = _selectedItem.ToString();
				
				AlertDialog.Builder prompRename = new AlertDialog.Builder(Activity);
				prompRename.SetTitle(Resource.String.rename_title);
				var input = new EditText(Activity) { InputType = InputTypes.TextFlagNoSuggestions };
				input.SetText(Path.GetFileName(fileName), TextView.BufferType.Editable);

				// Selects the name without its extension, e.g. "report.pdf" has its last dot at 6,
				// so "report" is selected; ".bashrc" has its dot at 0, so all is selected.
				if(input.Text.LastIndexOf('.') > 0)
					input.SetSelection(0, input.Text.LastIndexOf('.'));
				else
					input.SelectAll();

				prompRename.SetView(input);
				prompRename.SetCancelable(true);
				prompRename.SetNegativeButton(Resource.String.cancel_dialog_action, (object sender, DialogClickEventArgs args) => {});
				prompRename.SetPositiveButton(Resource.String.ok_dialog_action, delegate(object o, DialogClickEventArgs eventArgs) {
					// An empty name does nothing; a name already in this folder asks for
					// confirmation before the rename task runs.
					if(input.Text.Length >= 1) {
						if(FileManager.GetInstance().ContainsFile(_currentPath, input.Text)) {
							var dialog = new AlertDialog.Builder(Activity);
							dialog.SetTitle(Resource.String.file_exists_title);
							dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
							dialog.SetMessage(Resources.GetString(Resource.String.file_exists_msg));
							dialog.SetCancelable(true);
							dialog.SetNegativeButton(Resource.String.cancel_dialog_action, (object sender, DialogClickEventArgs args) => {});
							dialog.SetPositiveButton(Resource.String.continue_dialog_action, (object sender, DialogClickEventArgs args) => {
								var renameFile = new BackgroundWork(BackgroundWork.RenameWork);
								renameFile.OnSingleFileTaskFinish += OnTaskFinished;
								renameFile.Execute(fileName, input.Text);
							});
							var alert = dialog.Create();
							alert.Window.SetSoftInputMode(SoftInput.StateHidden);
							alert.Show();
						} else {
							var renameFile = new BackgroundWork(BackgroundWork.RenameWork);
							renameFile.OnSingleFileTaskFinish += OnTaskFinished;
							renameFile.Execute(fileName, input.Text);
						}
					}
				});
				prompRename.Show();
				return true;
			case Resource.Id.cut_file:
			case Resource.Id.host_cut_share:
				// Cut only adds the item to the clipboard list; nothing moves until paste is
				// chosen on a target folder.
				ClipboardManager.SelectedFiles.Add(_selectedItem);
				return true;
			case Resource.Id.move_file:// paste file
				// Same paste flow as the root menu: the first clipboard entry moves into the
				// long-pressed folder, with confirmation when the name exists there.
				string fileToMove = ClipboardManager.SelectedFiles.First().ToString();
				if(FileManager.GetInstance().ContainsFile(_selectedItem.ToString(), Path.GetFileName(fileToMove))) {
					var dialog = new AlertDialog.Builder(Activity);
					dialog.SetTitle(Resource.String.file_exists_title);
					dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
					dialog.SetMessage(Resources.GetString(Resource.String.file_exists_msg));
					dialog.SetCancelable(true);
					dialog.SetNegativeButton(Resource.String.cancel_dialog_action, (object sender, DialogClickEventArgs args) => {});
					dialog.SetPositiveButton(Resource.String.continue_dialog_action, (object sender, DialogClickEventArgs args) => {
						ClipboardManager.SelectedFiles.Clear();

						var copyFiles = new BackgroundWork(BackgroundWork.MoveWork);
						copyFiles.OnSingleFileTaskFinish += OnTaskFinished;
						copyFiles.Execute(fileToMove, _selectedItem.ToString());
					});
					var alert = dialog.Create();
					alert.Window.SetSoftInputMode(SoftInput.StateHidden);
					alert.Show();
				} else {
					ClipboardManager.SelectedFiles.Clear();

					var copyFiles = new BackgroundWork(BackgroundWork.MoveWork);
					copyFiles.OnSingleFileTaskFinish += OnTaskFinished;
					copyFiles.Execute(fileToMove, _selectedItem.ToString());
				}
				return true;
			case Resource.Id.share_file:
			case Resource.Id.host_share:
				// Sharing is handed to ShareActivity with the item's path as the "path" extra.
				var shareFile = new Intent(Activity, typeof(ShareActivity));
				shareFile.PutExtra("path", _selectedItem.ToString());
				StartActivity(shareFile);
				return true;
			default:
				return base.OnContextItemSelected(item);
			}
		}

		/// <summary>
		/// Dispatches on flags set when the menu was built: the root menu in multi-fragment mode
		/// goes to the root handler, any other root-path menu in multi-fragment mode goes to the
		/// base class, and everything else to the file and folder handler.
		/// </summary>
		public override bool OnContextItemSelected(IMenuItem item) {
			if(ClipboardManager.IsContextOnRootFragment)
				return OnRootContextItemSelected(item);

			if(ClipboardManager.IsMultiFragment && _currentPath == "/")
				return base.OnContextItemSelected(item);

			return OnFragmentContextItemSelected(item);
		}
		
		public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) {
			base.OnCreateOptionsMenu(menu, inflater);

			var fileManager = FileManager.GetInstance();

			inflater.Inflate(Resource.Menu.directory_menu, menu);

			// Creating folders and uploading are disabled inside shared paths.
			menu.FindItem(Resource.Id.createFolder).SetEnabled(!fileManager.IsSharedPath(_currentPath));
			menu.FindItem(Resource.Id.uploadFile).SetEnabled(!fileManager.IsSharedPath(_currentPath));
		}

		public override bool OnOptionsItemSelected(IMenuItem item) {
			switch(item.ItemId) {
			case Resource.Id.createFolder:
				var input = new EditText(Activity) {
					InputType = InputTypes.TextVariationEmailAddress
				};

				input.SetText(Resource.String.new_folder_default_name, TextView.BufferType.Editable);
				input.SelectAll();
				
				AlertDialog.Builder alert = new AlertDialog.Builder(Activity);
				alert.SetTitle(Resource.String.create_title);

				alert.SetView(input);
				alert.SetCancelable(true);
				// An empty name does nothing, and an existing name only shows a notice; the folder
				// is created only when the name is new.
				alert.SetPositiveButton(Resource.String.ok_dialog_action, delegate(object o, DialogClickEventArgs eventArgs) {
					if(input.Text.Length >= 1) {
						if(FileManager.GetInstance().ContainsFile(CurrentPath, input.Text)) {
							var dialog = new AlertDialog.Builder(Activity);
							dialog.SetTitle(Resource.String.dir_exists_title);
							dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
							dialog.SetMessage(Resources.GetString(Resource.String.dir_exists_msg));
							dialog.SetCancelable(true);
							dialog.SetPositiveButton(Resource.String.continue_dialog_action, (object sender, DialogClickEventArgs args) => {});
							var alertd = dialog.Create();
							alertd.Window.SetSoftInputMode(SoftInput.StateHidden);
							alertd.Show();
						} else {
							var createFolder = new BackgroundWork(BackgroundWork.CreateDirWork);
							createFolder.OnSingleFileTaskFinish += OnTaskFinished;
							createFolder.Execute(CurrentPath, input.Text);
						}
					}
				});
				alert.Show();
				break;
			case Resource.Id.uploadFile:
				// The chosen list index picks the source in PickupLocalFile.
				System.EventHandler<DialogClickEventArgs> onSelectUpload = (object sender, DialogClickEventArgs evArgs) => {
					PickupLocalFile(evArgs.Which);
				};

				new AlertDialog.Builder(Activity).SetTitle(Resource.String.uploadFile)
					.SetItems(Resource.Array.single_select_upload, onSelectUpload)
					.Show();
				break;
			case Resource.Id.refresh:
				RefreshCurrentDir();
				break;
			default:
				return base.OnOptionsItemSelected(item);
			}

			return true;
		}

		public override void OnActivityResult(int requestCode, int resultCode, Intent data) {
			// Cancelled pickers return early; both request codes are handled alike.
			base.OnActivityResult(requestCode, resultCode, data);

			if(resultCode != (int)Result.Ok)
				return;

			switch(requestCode) {
			case PickMediaRequest:
			case PickFileRequest:
				// Asks the content resolver for the MediaStore data column to get a file path; if
				// that gives no row, the URI's own path is used.
				ICursor cursor = Activity.ContentResolver.Query(data.Data, new[] { Android.Provider.MediaStore.MediaColumns.Data }, null, null, null);

				string fileName;

				if(cursor != null && cursor.MoveToFirst()) {
					fileName = cursor.GetString(0);
				} else {
					fileName = data.Data.Path;
				}
				// The cursor is closed in both branches once the path is read.
				if(cursor != null)
					cursor.Close();

				var input = new EditText(Activity) {
					InputType = InputTypes.TextFlagNoSuggestions
				};

				// Offers the picked file's name for editing, with the same selection rule as
				// rename: the part before the last dot, or everything.
				input.SetText(Path.GetFileName(fileName), TextView.BufferType.Editable);

				if(input.Text.LastIndexOf('.') > 0)
					input.SetSelection(0, input.Text.LastIndexOf('.'));
				else
					input.SelectAll();
				
				AlertDialog.Builder prompRename = new AlertDialog.Builder(Activity);
				prompRename.SetTitle(Resource.String.upload_title);

				prompRename.SetView(input);
				prompRename.SetPositiveButton(Resource.String.ok_dialog_action, delegate(object o, DialogClickEventArgs eventArgs) {
					if(input.Text.Length >= 1) {
						// The remote path is the current folder, a slash and the typed name.
						var remoteFilePath = CurrentPath + "/" + input.Text;

						if(FileManager.GetInstance().ContainsFile(CurrentPath, input.Text)) {
							var dialog = new AlertDialog.Builder(Activity);
							dialog.SetTitle(Resource.String.file_exists_title);
							dialog.SetIcon(Android.Resource.Drawable.IcDialogAlert);
							dialog.SetMessage(Resources.GetString(Resource.String.file_exists_msg));
							dialog.SetCancelable(true);
							dialog.SetNegativeButton(Resource.String.cancel_dialog_action, (object sender, DialogClickEventArgs args) => {});
							dialog.SetPositiveButton(Resource.String.continue_dialog_action, (object sender, DialogClickEventArgs args) => {
								var uploadFile = new BackgroundWork(BackgroundWork.UploadWork);
								uploadFile.OnSingleFileTaskFinish += OnTaskFinished;
								uploadFile.Execute(fileName, remoteFilePath);
							});
							var alert = dialog.Create();
							alert.Window.SetSoftInputMode(SoftInput.StateHidden);
							
							alert.Show();
						} else {
							var uploadFile = new BackgroundWork(BackgroundWork.UploadWork);
							uploadFile.OnSingleFileTaskFinish += OnTaskFinished;
							uploadFile.Execute(fileName, remoteFilePath);
						}
					}
				});
				prompRename.Show();
				break;
			}
		}

		/// <summary>
		/// Index 0 picks from images, 1 from videos and 2 opens LocalFileManagerActivity at
		/// "/sdcard" with PickFileRequest; any other index starts nothing.
		/// </summary>
		void PickupLocalFile(int index) {
			Intent selectFileIntent = null;
			int requestCode = PickMediaRequest;

			switch(index) {
			case 0:
				selectFileIntent = new Intent(Intent.ActionPick, Android.Provider.MediaStore.Images.Media.InternalContentUri);
				selectFileIntent.SetType("image/*");
				break;
			case 1:
				selectFileIntent = new Intent(Intent.ActionPick, Android.Provider.MediaStore.Video.Media.InternalContentUri);
				selectFileIntent.SetType("video/*");
				break;
			case 2:
				selectFileIntent = new Intent(Intent.ActionGetContent);
				selectFileIntent.SetClass(Activity, typeof(LocalFileManagerActivity));
				selectFileIntent.SetType("file/*");
				selectFileIntent.PutExtra("START_PATH", "/sdcard");

				requestCode = PickFileRequest;
				break;
			}

			if(selectFileIntent == null)
				return;

			StartActivityForResult(selectFileIntent, requestCode);
		}

		/// <summary>
		/// Runs after a task changes files. In multi-fragment mode with an attached activity Main
		/// refreshes every pane; otherwise only this folder is refreshed.
		/// </summary>
		void OnTaskFinished(string path) {
			if(ClipboardManager.IsMultiFragment) {
				if(Activity != null) {
					((Main)Activity).RefreshView();
					return;
				}

				RefreshCurrentDir();
				return;
			}

			RefreshCurrentDir();
		}

		/// <summary>
		/// Each call starts a new background listing of the current path and replaces the stored
		/// task; OnFilesRefreshed applies the result.
		/// </summary>
		public void RefreshCurrentDir() {
			_refreshTask = new BackgroundWork(BackgroundWork.RefreshDirWork);
			_refreshTask.OnFinishTask += OnFilesRefreshed;
			_refreshTask.Execute(_currentPath);
		}

		/// <summary>
		/// Returns false at the root so the caller can handle Back itself. Otherwise it goes to the
		/// first row's NativePath, which is the parent folder when GetFilesInFolder added a back
		/// entry.
		/// </summary>
		public bool NavigateUpDirectory() {
			if(_currentPath == "/")
				return false;

			var pItem = _fileTable.GetItem(0);
			ShowDetails(pItem.NativePath);

			return true;
		}

		List<pelsaZo.FileSystemItem> GetFilesInFolder(string path) {
			var filesInFolder = new List<pelsaZo.FileSystemItem>();

			// A back entry comes first for paths two or more levels deep, and for any non-root
			// path in single-fragment mode. Its target cuts at the last slash: "/a/b" gives "/a",
			// and "/a" has its slash at 0, so the root "/" is used.
			if(path.Split('/').Count() > 2 || (!ClipboardManager.IsMultiFragment && path != "/"))
				filesInFolder.Add(new pelsaZo.DirInfo() {
					Name = Resources.GetText(Resource.String.directory_back),
					Count = 0,
					NativePath = path.Substring(0, path.LastIndexOf('/') > 0 ? path.LastIndexOf('/') : 1),
					NativeParent = ".."
				});

			// The folder's entries come from FileManager without a fetch and follow the back
			// entry.
			filesInFolder.AddRange(FileManager.GetInstance().GetDir(path, FetchType.NeverFetch));

			return filesInFolder;
		}
	}
}
