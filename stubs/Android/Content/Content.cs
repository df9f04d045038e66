// Stand-in for Android's content classes the app calls (Context, Intent, preferences, providers, package manager, resources).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;
using StandIn;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string SearchService = "search", NotificationService = "notification",
            LayoutInflaterService = "layout_inflater", InputMethodService = "input_method";

        public Res.Resources Resources => Device.Current.Res;
        public string GetString(int resId) => Resources.GetString(resId);
        public string GetText(int resId) => Resources.GetText(resId);
        public string PackageName => Device.Current.Manifest.Package;
        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();
        public PM.ApplicationInfo ApplicationInfo => new PM.ApplicationInfo { DataDir = Device.Current.DataDir };
        public Res.AssetManager Assets { get; } = new Res.AssetManager();
        public Context BaseContext => this;
        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>The app's folder on external storage, made when first asked for.</summary>
        public Java.IO.File GetExternalFilesDir(string type)
        {
            // The type argument is ignored and one folder is always returned. Android gives a
            // subfolder per type and can return null when external storage is unavailable.
            Directory.CreateDirectory(Device.Current.ExternalFilesDir);
            return new Java.IO.File(Device.Current.ExternalFilesDir);
        }

        public Java.Lang.Object GetSystemService(string name) => name switch
        {
            LayoutInflaterService => new Views.LayoutInflater(this),
            NotificationService => new App.NotificationManager(),
            SearchService => new App.SearchManager(),
            InputMethodService => new Views.InputMethods.InputMethodManager(),
            _ => null
        };

        public virtual void StartActivity(Intent intent) => Device.Current.StartActivity(this, intent, -1, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
    }

    [Flags] public enum ActivityFlags { ClearTop = 0x04000000, NewTask = 0x10000000 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW", ActionPick = "android.intent.action.PICK",
            ActionGetContent = "android.intent.action.GET_CONTENT", ActionSend = "android.intent.action.SEND",
            ActionSearch = "android.intent.action.SEARCH", ActionMain = "android.intent.action.MAIN",
            ExtraStream = "android.intent.extra.STREAM", CategoryDefault = "android.intent.category.DEFAULT";

        internal readonly Bundle extras = new Bundle();
        public Intent() { }
        public Intent(Context context, System.Type type) { Component = type; }
        public Intent(Context context, Java.Lang.Class cls) { Component = cls.Type; }
        public Intent(string action) { Action = action; }
        public Intent(string action, Net.Uri uri) { Action = action; Data = uri; }

        public string Action { get; set; }
        public Net.Uri Data { get; private set; }
        public string Type { get; private set; }
        public ActivityFlags Flags { get; private set; }
        /// <summary>The activity class the intent names explicitly, if any.</summary>
        public System.Type Component { get; private set; }

        public Intent SetClass(Context context, System.Type type) { Component = type; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; Data = null; return this; }
        public Intent SetData(Net.Uri data) { Data = data; Type = null; return this; }
        public Intent SetDataAndType(Net.Uri data, string type) { Data = data; Type = type; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }

        public Intent PutExtra(string name, string value) { extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, int value) { extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, Bundle value) { extras.Values[name] = value; return this; }
        public Intent PutExtra(string name, IParcelable value) { extras.Values[name] = value; return this; }
        public bool HasExtra(string name) => extras.Values.ContainsKey(name);
        public string GetStringExtra(string name) => extras.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => extras.Values.TryGetValue(name, out var v) && v is int i ? i : defaultValue;
        public Bundle GetBundleExtra(string name) => extras.Values.TryGetValue(name, out var v) ? v as Bundle : null;
        public Java.Lang.Object GetParcelableExtra(string name) => extras.Values.TryGetValue(name, out var v) ? v as Java.Lang.Object : null;
        /// <summary>A copy of the extras, or null when there are none.</summary>
        public Bundle Extras => extras.Values.Count == 0 ? null : new Bundle(extras);

        /// <summary>
        /// Gives only action, data and type joined by spaces, not Android's "Intent { act=... }"
        /// form with flags, component and extras.
        /// </summary>
        public override string ToString() =>
            string.Join(" ", new[] { "action=" + Action, Data == null ? null : "data=" + Data, Type == null ? null : "type=" + Type }
                .Where(s => s != null && !s.EndsWith("=")));
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(System.Type type) { Type = type; }
        public System.Type Type { get; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public class ActivityNotFoundException : Exception { public ActivityNotFoundException(string message) : base(message) { } }

    public interface ISharedPreferences
    {
        bool GetBoolean(string key, bool defValue);
        string GetString(string key, string defValue);
        bool Contains(string key);
        ISharedPreferencesEditor Edit();
        void RegisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
        void UnregisterOnSharedPreferenceChangeListener(ISharedPreferencesOnSharedPreferenceChangeListener listener);
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        bool Commit();
    }

    public interface ISharedPreferencesOnSharedPreferenceChangeListener
    {
        void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key);
    }

    /// <summary>Answers queries of the device's contacts provider; any other URI has no provider here.</summary>
    public class ContentResolver
    {
        public Database.ICursor Query(Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            uri?.Authority == Provider.ContactsContract.Authority ? Device.Current.Contacts.Query(uri, selection, selectionArgs) : null;
    }
}

namespace Android.Content.PM
{
    [Flags] public enum PackageInfoFlags { MetaData = 0x80, MatchDefaultOnly = 0x10000 }
    public class PackageInfo { public int VersionCode { get; set; } public string VersionName { get; set; } }
    public class ApplicationInfo { public string DataDir { get; set; } }
    public class ResolveInfo { public string Label { get; set; } }

    public class PackageManager
    {
        public class NameNotFoundException : Exception { }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            var manifest = Device.Current.Manifest;
            // Only the app's own package is known. Android also finds every other installed
            // package.
            if (packageName != manifest.Package) throw new NameNotFoundException();
            return new PackageInfo { VersionCode = manifest.VersionCode, VersionName = manifest.VersionName };
        }

        /// <summary>The activities that can take the intent: the app's own, or the device's viewers for the MIME types it knows.</summary>
        public IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags)
        {
            var found = new List<ResolveInfo>();
            // The flags are ignored and at most one match is returned, labelled "app" or "viewer".
            // Android lists every matching activity with its real label.
            if (Device.Current.Resolve(intent) != null) found.Add(new ResolveInfo { Label = "app" });
            else if (intent.Action == Intent.ActionView && Device.Current.CanView(intent.Type)) found.Add(new ResolveInfo { Label = "viewer" });
            return found;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources
    {
        readonly ResourceTable table;
        internal Resources(ResourceTable table) { this.table = table; }
        public Util.DisplayMetrics DisplayMetrics { get; } = new Util.DisplayMetrics();
        public string GetString(int id) => table.Value("string", id);
        public string GetText(int id) => table.Value("string", id);
        /// <summary>
        /// The stored text is parsed, so a value that is not an integer throws a FormatException.
        /// </summary>
        public int GetInteger(int id) => int.Parse(table.Value("integer", id));
        public Graphics.Color GetColor(int id) => Graphics.Color.ParseColor(table.Value("color", id));
        public string[] GetStringArray(int id) => table.Array(id);
    }

    public class AssetManager
    {
        /// <summary>
        /// Assets are read from an Assets folder under the app directory, not from the APK.
        /// </summary>
        public Stream Open(string fileName) => File.OpenRead(Path.Combine(Device.Current.AppDir, "Assets", fileName));
    }
}

namespace Android.Net
{
    /// <summary>A URI as scheme://authority/path.</summary>
    public class Uri : Java.Lang.Object, IParcelable
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.Path);

        public string Scheme => text.Contains(":") ? text.Substring(0, text.IndexOf(':')) : null;
        string Rest => text.Contains("://") ? text.Substring(text.IndexOf("://") + 3) : text;
        public string Authority => Scheme == "file" ? "" : Rest.Split('/')[0];
        public string Path => System.Uri.UnescapeDataString(Scheme == "file" ? Rest : Rest.Substring(Authority.Length));
        public string LastPathSegment => Path.TrimEnd('/').Split('/').Last();
        public override string ToString() => text;
    }
}

namespace Android.Net.Http { public class SslError { } }

namespace Android.Provider
{
    public static class MediaStore
    {
        public static class MediaColumns { public const string Data = "_data"; }
        public static class Images { public static class Media { public static readonly Net.Uri InternalContentUri = Net.Uri.Parse("content://media/internal/images/media"); } }
        public static class Video { public static class Media { public static readonly Net.Uri InternalContentUri = Net.Uri.Parse("content://media/internal/video/media"); } }
    }

    public static class ContactsContract
    {
        public const string Authority = "com.android.contacts";
        public static class Contacts { public static readonly Net.Uri ContentUri = Net.Uri.Parse("content://com.android.contacts/contacts"); }
        public static class CommonDataKinds
        {
            public static class Phone { public static readonly Net.Uri ContentUri = Net.Uri.Parse("content://com.android.contacts/data/phones"); }
            public static class Email { public static readonly Net.Uri ContentUri = Net.Uri.Parse("content://com.android.contacts/data/emails"); }
        }
    }
}

namespace Android.Database
{
    public interface ICursor
    {
        bool MoveToFirst();
        bool MoveToNext();
        bool IsAfterLast { get; }
        int GetColumnIndex(string columnName);
        int GetColumnIndexOrThrow(string columnName);
        string GetString(int columnIndex);
        void Close();
    }
}
