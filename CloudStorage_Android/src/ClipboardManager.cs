/*
 * Keeps app-wide static state shared by activities, fragments and background tasks: the current
 * activity used as context, the selection mode and selected items, the current directory and
 * pane-layout flags. It also opens a local file in another app. OpenFile asks GetMimeType for a
 * type from the file extension, checks that some activity can view that type, and starts a view
 * intent, showing a toast when no handler exists.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using pelsaZo;
using Java.IO;
using System.IO;
using Android.Widget;
using Android.Webkit;
using Android.Net;

namespace CloudStorage_Android
{
    public static class ClipboardManager
    {
        /// <summary>
        /// TRUE => multiple selection mode; FALSE => single selection mode
        /// </summary>
        public static bool MultiSelection { get; set; }

        public static List<FileSystemItem> SelectedFiles { get; set; }

        /// <summary>
        /// Must be set before OpenFile runs or a BackgroundWork is constructed, since both take
        /// their context from it.
        /// </summary>
        public static Activity CurrentAppContext { get; set; }

        public static bool IsMultiFragment{get;set;}

        public static string CurrentDirectoryPath { get; set; }

        public static bool IsContextOnRootFragment { get; set; }

        public static Intent ReturnIntent { get; set; }

        /// <summary>
        /// Ensures SelectedFiles is never null before its first assignment and that single
        /// selection is the default.
        /// </summary>
        static ClipboardManager()
        {
            ClipboardManager.SelectedFiles = new List<FileSystemItem>();
            ClipboardManager.MultiSelection = false;
        }

        

        public static void OpenFile(string fileName)
        {
            Java.IO.File file = new Java.IO.File(fileName);
            Intent intent = new Intent();
            intent.SetAction(Intent.ActionView);

            try
            {
                var mimeType = GetMimeType(file);
                intent.SetType(mimeType);
                var intentUseTest = CurrentAppContext.PackageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
                if (intentUseTest.Count <= 0)
                    mimeType = "text/*";
                intent.SetDataAndType(Android.Net.Uri.FromFile(file), mimeType);
                CurrentAppContext.StartActivity(intent);
            }
            catch (ActivityNotFoundException) { ShowNoHandlerToast(fileName); }
        }

        static void ShowNoHandlerToast(string fileName)
        {
            Toast.MakeText(CurrentAppContext, string.Format(CurrentAppContext.Resources.GetString(Resource.String.notification_no_handler), fileName), ToastLength.Short).Show();
        }

        private static string GetMimeType(Java.IO.File file)
        {
            // Lowercased so that ".JPG" matches the ".jpg" case.
            var extension = Path.GetExtension(file.Name).ToLower();
            Android.Net.Uri uri = Android.Net.Uri.FromFile(file);
            switch (extension)
            {
                case ".wav":
                case ".ogg":
                case ".m4a":
                case ".mp3":
                    return "audio/*";
                case ".tiff":
                case ".gif":
                case ".png":
                case ".bmp":
                case ".jpg":
                case ".jpeg":
                    return "image/*";
                case ".mp4":
                case ".wmv":
                case ".3gp":
                case ".m4v":
                    return "video/*";
                case ".pdf":
                    return "application/pdf";
                case ".html":
                    return "text/html";
                case ".txt":
                    return "text/plain";
                default:
                    // MimeTypeMap expects the extension without its dot.
                    string mt = MimeTypeMap.Singleton.GetMimeTypeFromExtension(extension.TrimStart('.'));
                    if (mt == null)
                        return Java.Net.URLConnection.GuessContentTypeFromName(uri.Path);
                    return mt;
            }

        }

    }
    
}
