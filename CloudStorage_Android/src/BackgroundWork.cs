/*
 * Runs one file-manager operation per instance as an Android AsyncTask, chosen by the integer type
 * passed to the constructor. OnPreExecute shows a dialog on the UI thread for delete,
 * create-directory, rename, move and download. DoInBackground reads the operation's arguments from
 * its params array, calls the FileManager singleton and records success in _operationOk.
 * OnPostExecute then dismisses the dialog, shows a toast or notification, and raises OnFinishTask
 * or OnSingleFileTaskFinish. Fields written in the background step carry the results to the UI
 * step, and uploads report progress through a status-bar notification while downloads use the
 * dialog's progress bar.
 */
using Android.App;
using Android.OS;
using Android.Content;
using Android.Widget;
using Android.Content.PM;
using System.IO;
using System;
using System.Timers;
using pelsaZo;
using System.Collections.Generic;

namespace CloudStorage_Android
{
    /// <summary>
    /// AsyncTask allows a single Execute per instance, so callers create a new BackgroundWork for
    /// every operation; all fields below are per-run state.
    /// </summary>
    public class BackgroundWork : AsyncTask
    {
        private const string LOGTAG = "BackgroundWork";
        private const int NotificationUpdateInterval = 10;

        /// <summary>
        /// Operation codes for the constructor. SearchWork and CopyWork have no case in any of the
        /// three switches, so a task of either type shows nothing, does nothing in the background
        /// and raises no event.
        /// </summary>
        public const int SearchWork = 0, CopyWork = 1, DownloadWork = 2, UpdateWork = 3, UploadWork = 4, DeleteWork = 5, CreateDirWork = 6, RenameWork = 7, RefreshDirWork = 8, MoveWork = 9;

        /// <summary>
        /// Directory argument for update and refresh, or the second argument (the name or target)
        /// for create-directory, rename and move; it is also the value passed to OnFinishTask.
        /// </summary>
        private string _dirName;
        /// <summary>
        /// First argument of most operations; for a download it is replaced by the full local path
        /// after success, and for an upload it holds the destination path.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Local directory that a download is written into, or the source file of an upload.
        /// </summary>
        private string _localFilePath;

        /// <summary>
        /// Reset to false in OnPreExecute, set in DoInBackground and read in OnPostExecute; any
        /// operation whose call throws leaves it false.
        /// </summary>
        private bool _operationOk;
        /// <summary>
        /// Taken from ClipboardManager.CurrentAppContext when the task is built, so that property
        /// must already be set; FileDownloadDelegate casts it to Activity.
        /// </summary>
        private readonly Context _context;

        /// <summary>
        /// Created only for delete, create-directory, rename, move and download, which are also the
        /// only cases that dismiss it in OnPostExecute.
        /// </summary>
        private ProgressDialog _prDialog;

        private readonly FileManager _filemag;

        private System.IO.Stream _fileUploadStream;

        /// <summary>
        /// Notifications keyed by their notification id; UpdateNotification reads the entry that
        /// CreateNotification stored under the same id.
        /// </summary>
        private Dictionary<int, Notification> notifications;

        private int type;

        /// <summary>
        /// Directory listing from an update or refresh; a failed refresh replaces it with an empty
        /// list instead of leaving it null.
        /// </summary>
        private List<FileSystemItem> listResult;

        /// <summary>
        /// Last percentage pushed to the upload notification, used to skip repeated updates.
        /// </summary>
        private int lastUpdate;

        private System.Timers.Timer timer;

        /// <summary>
        /// OnFinishTask receives the directory after an update or refresh; OnSingleFileTaskFinish
        /// receives the affected path after delete, create, rename, move or upload.
        /// </summary>
        public delegate void FinishTaskArugments(string path);
        public event FinishTaskArugments OnFinishTask;
        public event FinishTaskArugments OnSingleFileTaskFinish;

        /// <param name="type">makes distinction between action: search, download,paste</param>
        public BackgroundWork(int type)
        {
            this.type = type;
            _context = ClipboardManager.CurrentAppContext;
            _filemag = FileManager.GetInstance();
            notifications = new Dictionary<int, Notification>();
            lastUpdate = DateTime.Now.Millisecond;
            this.timer = new System.Timers.Timer();
        }

        /// <summary>
        /// Runs on the UI thread before DoInBackground, so the dialogs can be shown here.
        /// </summary>
        protected override void OnPreExecute()
        {
            _operationOk = false;
            switch (type)
            {
                case DeleteWork:
                    // The spinner variants are indeterminate and not cancelable, so the user waits
                    // for OnPostExecute to dismiss them.
                    _prDialog = ProgressDialog.Show(_context, "", _context.Resources.GetString(Resource.String.dialog_notification_deleting), true, false);
                    break;
                case CreateDirWork:
                    _prDialog = ProgressDialog.Show(_context, "", _context.Resources.GetString(Resource.String.dialog_notification_creating_directory), true, false);
                    break;
                case RenameWork:
                    _prDialog = ProgressDialog.Show(_context, "", _context.Resources.GetString(Resource.String.dialog_notification_renaming), true, false);
                    break;
                case MoveWork:
                    _prDialog = ProgressDialog.Show(_context, "", _context.Resources.GetString(Resource.String.dialog_notification_moving_file), true, false);
                    break;
                case DownloadWork:
                    // Downloads get a horizontal bar from 0 to 100 that FileDownloadDelegate
                    // advances; cancelling it runs CancelHandler.
                    _prDialog = new ProgressDialog(_context);
                    _prDialog.SetTitle(_context.GetString(Resource.String.dialog_progress_title));
                    _prDialog.Indeterminate = false;
                    _prDialog.Progress = 0;
                    _prDialog.SetCancelable(true);
                    _prDialog.SetCanceledOnTouchOutside(false);
                    _prDialog.CancelEvent += CancelHandler;
                    _prDialog.SetProgressStyle(ProgressDialogStyle.Horizontal);
                    _prDialog.Show();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on a worker thread. Each argument is read through ToString, and the return value is
        /// always null, so every result travels through fields instead.
        /// </summary>
        protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params)
        {
            switch (type)
            {
                case UpdateWork:
                    _dirName = @params[0].ToString();
                    try
                    {
                        listResult = _filemag.GetDir(_dirName, FetchType.NeverFetch);
                        // Success here means GetDir returned a list; an exception is swallowed and
                        // leaves _operationOk false.
                        _operationOk = listResult != null;
                    }
                    catch (System.Exception) { }
                    break;
                case RefreshDirWork:
                    _dirName = @params[0].ToString();
                    try
                    {
                        listResult = _filemag.refreshDir(_dirName);
                        _operationOk = true;
                    }
                    catch (Exception)
                    {
                        // Listeners of OnFinishTask still get a usable, empty listing when the
                        // refresh throws.
                        listResult = new List<FileSystemItem>();
                    }
                    break;
                case DeleteWork:
                    try
                    {
                        // Only the first path is kept for the finish event, but every argument is
                        // deleted. The |= makes the result true if at least one DeleteTarget
                        // returned true, while an exception part way through sets it false and
                        // skips the remaining paths.
                        _filePath = @params [0].ToString ();
                        foreach (var f in @params) {
                            _operationOk |= _filemag.DeleteTarget (f.ToString ());
                        }
                    }
                    catch (Exception) {
                        _operationOk = false;
                    }
                    break;
                case CreateDirWork:
                    // CreateDir, RenameTarget and MoveTarget all take the first argument as
                    // _filePath and the second as _dirName.
                    _filePath = @params[0].ToString();
                    _dirName = @params[1].ToString();
                    try
                    {
                        _operationOk = _filemag.CreateDir(_filePath, _dirName);
                    }
                    catch (Exception)
                    {
                        _operationOk = false;
                    }
                    break;
                case RenameWork:
                    _filePath = @params[0].ToString();
                    _dirName = @params[1].ToString();
                    try
                    {
                        _operationOk = _filemag.RenameTarget(_filePath, _dirName);
                    }
                    catch (Exception)
                    {
                        _operationOk = false;
                    }
                    break;
                case MoveWork:
                    _filePath = @params[0].ToString();
                    _dirName = @params[1].ToString();
                    try
                    {
                        _operationOk = _filemag.MoveTarget(_filePath, _dirName);
                    }
                    catch (Exception)
                    {
                        _operationOk = false;
                    }
                    break;
                case DownloadWork:
                    _filePath = @params[0].ToString();
                    // Downloads are stored under the app's external files directory, which is
                    // created if it does not exist.
                    var path = this._context.GetExternalFilesDir(null).AbsolutePath;
                    if (!System.IO.Directory.Exists(path))
                    {
                        System.IO.Directory.CreateDirectory(path);
                    }
                    // The remote path is appended to that root and its directory part becomes the
                    // target folder. For example, root "/x/files" and remote "/docs/a.pdf" give
                    // "/x/files/docs".
                    _localFilePath = System.IO.Path.GetDirectoryName(path + _filePath);
                    if (!System.IO.Directory.Exists(_localFilePath))
                    {
                        System.IO.Directory.CreateDirectory(System.IO.Path.GetFullPath(_localFilePath));
                    }

                    try
                    {
                        _filemag.FetchFile(_filePath, _localFilePath, FileDownloadDelegate);
                        _operationOk = true;
                        // Runs only after FetchFile returns, so _filePath becomes the full local
                        // file ("/x/files/docs/a.pdf") that OnPostExecute opens; on an exception
                        // it keeps the remote path and _operationOk stays false.
                        _filePath = path + _filePath;
                    }
                    catch (Exception) { }
                    break;
                case UploadWork:
                    _localFilePath = @params[0].ToString();
                    _filePath = @params[1].ToString();
                    // Notification id 4 is created before the upload starts, so FileUploadDelegate
                    // finds an entry to update.
                    this.CreateNotification(4, Resource.Drawable.NavigationInfo,
                        this._context.Resources.GetString(Resource.String.notification_upload_start),
                        this._context.Resources.GetString(Resource.String.notification_upload_start) + " " + System.IO.Path.GetFileName(_filePath));
                    try
                    {
                        // FileMode.Open throws when the local file is missing; the catch then
                        // leaves _operationOk false and OnPostExecute shows the error
                        // notification.
                        _fileUploadStream = new System.IO.FileStream(_localFilePath, FileMode.Open);
                        _filemag.UploadFile(_filePath, _fileUploadStream, FileUploadDelegate);
                        _operationOk = true;
                    }
                    catch (Exception) { }
                    break;

            }
            return null;
        }

        /// <summary>
        /// update the upload notification progress
        /// </summary>
        /// <param name="ev"></param>
        private void FileUploadDelegate(FileTransferEventArgs ev)
        {
            // Id 4 matches the notification created in the upload case of DoInBackground.
            UpdateNotification(4, ev.PercentageProgress);
        }

        /// <summary>
        /// update the download progress dialog
        /// </summary>
        /// <param name="ev"></param>
        private void FileDownloadDelegate(FileTransferEventArgs ev)
        {
            // Progress callbacks re-show the dialog, on the UI thread, if it was hidden. Errors
            // from setting the progress are ignored so they cannot abort the transfer.
            if (!_prDialog.IsShowing)
            {
                ((Activity)_context).RunOnUiThread(() => _prDialog.Show());
            }
            try
            {
                _prDialog.Progress = ev.PercentageProgress;
            }
            catch (System.Exception) { }
        }

        /// <summary>
        /// Cancels the task with interruption and deletes the partial download, whose path is the
        /// download folder plus the remote file's name.
        /// </summary>
        private void CancelHandler(object sender, System.EventArgs eventArgs)
        {
            this.Cancel(true);
            System.IO.File.Delete(_localFilePath + "/" + System.IO.Path.GetFileName(_filePath));
        }

        /// <summary>
        /// Runs on the UI thread with the null result of DoInBackground; the outcome is read from
        /// _operationOk and the path fields.
        /// </summary>
        protected override void OnPostExecute(Java.Lang.Object filex)
        {
            switch (type)
            {
                case UpdateWork:
                case RefreshDirWork:
                    // Update and refresh raise OnFinishTask whether or not they succeeded.
                    if (OnFinishTask != null)
                    {
                        OnFinishTask(_dirName);
                    }
                    break;
                case DeleteWork:
                    _prDialog.Dismiss();
                    // Delete reports only the first path given, and only when at least one
                    // deletion succeeded.
                    if (_operationOk && OnSingleFileTaskFinish != null)
                    {
                        this.OnSingleFileTaskFinish(_filePath);
                    }
                    break;
                case DownloadWork:
                    _prDialog.Dismiss();
                    // A failed download just closes the dialog; a successful one opens the local
                    // copy through ClipboardManager.
                    if (!_operationOk)
                    {
                        return;
                    }
                    ClipboardManager.OpenFile(_filePath);
                    break;
                case CreateDirWork:
                    _prDialog.Dismiss();
                    if (_operationOk)
                    {
                        Toast.MakeText(_context, String.Format(_context.Resources.GetString(Resource.String.dialog_result_directory_created_ok),_dirName), ToastLength.Long).Show();
                    }
                    else
                    {
                        Toast.MakeText(_context, _context.Resources.GetString(Resource.String.dialog_result_directory_created_err), ToastLength.Long).Show();
                    }
                    if (_operationOk && OnSingleFileTaskFinish != null)
                    {
                        // The finish event gets the first CreateDir argument with a slash
                        // appended.
                        this.OnSingleFileTaskFinish(_filePath + "/");
                    }
                    break;
                case RenameWork:
                    _prDialog.Dismiss();
                    if (_operationOk)
                    {
                        // The message format receives the original path and then the new name.
                        Toast.MakeText(_context,String.Format(_context.Resources.GetString(Resource.String.dialog_result_rename_ok),_filePath,_dirName), ToastLength.Long).Show();
                        if (OnSingleFileTaskFinish != null)
                        {
                            this.OnSingleFileTaskFinish(_filePath);
                        }
                    }
                    else
                    {
                        Toast.MakeText(this._context, _context.Resources.GetString(Resource.String.dialog_result_rename_err), ToastLength.Long).Show();
                    }
                    break;
                case MoveWork:
                    _prDialog.Dismiss();
                    if (_operationOk)
                    {
                        // The message format receives the moved path and then the target.
                        Toast.MakeText(_context, String.Format(_context.Resources.GetString(Resource.String.dialog_result_moved_ok), _filePath, _dirName), ToastLength.Long).Show();
                        if (OnSingleFileTaskFinish != null)
                        {
                            this.OnSingleFileTaskFinish(_filePath);
                        }
                    }
                    else
                    {
                        Toast.MakeText(this._context, _context.Resources.GetString(Resource.String.dialog_result_move_err), ToastLength.Long).Show();
                    }
                    break;
                case UploadWork:
                    // Ends the upload's progress notification with a finished or error
                    // notification under the same id.
                    if (!_operationOk)
                    {
                        CreateFinishedNotification(4, _context.Resources.GetString(Resource.String.notification_upload_error), _context.Resources.GetString(Resource.String.notification_upload_error));
                    }
                    else
                    {
                        CreateFinishedNotification(4, _context.Resources.GetString(Resource.String.notification_upload_finished), _context.Resources.GetString(Resource.String.notification_upload_finished));
                    }

                    // The upload event is raised even when the upload failed.
                    if (OnSingleFileTaskFinish != null)
                    {
                        this.OnSingleFileTaskFinish(_filePath);
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Activity opened by tapping a finished notification; it cancels the notification whose id
        /// is in the "NotificationID" extra, or id 1 when the extra is absent.
        /// </summary>
        [Activity]
        private class CancelNotification : Activity
        {

            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                NotificationManager notificationManager = (NotificationManager)this.GetSystemService(NotificationService);
                notificationManager.Cancel(this.Intent.GetIntExtra("NotificationID", 1));
            }

            protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
            {
                base.OnActivityResult(requestCode, resultCode, data);
                NotificationManager notificationManager = (NotificationManager)this.GetSystemService(NotificationService);
                notificationManager.Cancel(data.GetIntExtra("NotificationID", 1));
            }
        }

        /// <summary>
        /// Builds an ongoing notification whose custom layout shows the icon, message and a 0 of
        /// 100 progress bar, keeps it under notifType and posts it under that id.
        /// </summary>
        private void CreateNotification(int notifType,int notifIcon,string notifTitle,String notifMessage)
        {
            Intent completedIntent = new Intent(_context, this.Class);
            PendingIntent contentIntent = PendingIntent.GetService(_context, 0, completedIntent, PendingIntentFlags.UpdateCurrent);
            Notification notif;

            // Devices before Honeycomb use the Notification constructor; later ones use
            // Notification.Builder.
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                notif = new Notification(Resource.Drawable.culb_logo, notifTitle);
                notif.ContentIntent = contentIntent;
            }
            else
            {
                notif = new Notification.Builder(_context)
                    .SetContentTitle(notifTitle)
                    .SetContentIntent(contentIntent)
                    .SetSmallIcon(Resource.Drawable.culb_logo)
                    .Notification;
            }
            // OnlyAlertOnce keeps the frequent progress re-posts from alerting again; OngoingEvent
            // stops the user from clearing it while the transfer runs.
            notif.Flags = notif.Flags | NotificationFlags.OnlyAlertOnce | NotificationFlags.OngoingEvent;
            notif.ContentView = new RemoteViews(_context.PackageName, Resource.Layout.download_progress_layout);
            notif.ContentView.SetImageViewResource(Resource.Id.image, notifIcon);
            notif.ContentView.SetTextViewText(Resource.Id.text, notifMessage);
            notif.ContentView.SetProgressBar(Resource.Id.progress_bar, 100, 0, false);
            notif.ContentIntent = contentIntent;

            // Replaces any notification kept earlier under the same id, so a later update targets
            // the newest one.
            if (notifications.ContainsKey(notifType))
            {
                notifications[notifType] = notif;
            }
            else
            {
                notifications.Add(notifType, notif);
            }
            NotificationManager notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);

            notificationManager.Notify(notifType, notif);
        }

        /// <summary>
        /// Posts a new percentage only when it differs from the last one, so callbacks reporting 37
        /// twice cause one update. The dictionary indexer throws if CreateNotification was never
        /// called for notifType.
        /// </summary>
        private void UpdateNotification(int notifType,int progress)
        {
            if (lastUpdate == progress)
                return;
            this.lastUpdate = progress;
            Notification notif = notifications[notifType];
            notif.ContentView.SetTextViewText(Resource.Id.progress_text, progress.ToString() + "%");
            notif.ContentView.SetProgressBar(Resource.Id.progress_bar, 100, progress, false);

            NotificationManager notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);

            notificationManager.Notify(notifType, notif);
        }

        private void CreateFinishedNotification(int notifType, string notifTitle, string notifText)
        {
            // The ongoing progress notification cannot be cleared by the user, so it is cancelled
            // before the finished one is posted.
            NotificationManager notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
            notificationManager.Cancel(notifType);

            Intent completedIntent = new Intent(_context, typeof(CancelNotification));
            completedIntent.PutExtra("NotificationID", notifType);
            PendingIntent contentIntent = PendingIntent.GetActivity(_context, 0, completedIntent, PendingIntentFlags.UpdateCurrent);
            Notification notif;

            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                notif = new Notification(Resource.Drawable.culb_logo, notifTitle);
                notif.ContentIntent = contentIntent;
            }
            else
            {
                notif = new Notification.Builder(_context)
                    .SetContentTitle(notifTitle)
                    .SetContentIntent(contentIntent)
                    .SetSmallIcon(Resource.Drawable.culb_logo)
                    .Notification;
            }
            // AutoCancel removes the finished notification when it is tapped, which also opens
            // CancelNotification with its id.
            notif.Flags = notif.Flags | NotificationFlags.AutoCancel;
            notif.SetLatestEventInfo(_context, notifTitle, notifText, contentIntent);

            if (notifications.ContainsKey(notifType))
            {
                notifications[notifType] = notif;
            }
            else
            {
                notifications.Add(notifType, notif);
            }
            notificationManager.Notify(4, notif);

        }

        private void CancelCurrentNotification(int notifType)
        {
            NotificationManager notificationManager = (NotificationManager)_context.GetSystemService(Context.NotificationService);
            notificationManager.Cancel(notifType);
        }
    }
}
