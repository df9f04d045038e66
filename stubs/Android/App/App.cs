// Stand-in for Android's app classes the app calls (activities, dialogs, notifications, search, attributes).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public bool HardwareAccelerated { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataMimeType { get; set; }
        public string DataHost { get; set; }
        public string Label { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class MetaDataAttribute : Attribute
    {
        public MetaDataAttribute(string name) { Name = name; }
        public string Name { get; }
        public string Value { get; set; }
        public string Resource { get; set; }
    }

    public class Activity : Context
    {
        internal ViewGroup Decor;
        internal bool Finished;
        internal int RequestCode = -1;
        internal object Requester;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
        internal readonly Dictionary<int, Dialog> ManagedDialogs = new Dictionary<int, Dialog>();

        public Intent Intent { get; set; }
        public string Title { get; set; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public Window Window { get; } = new Window();
        public IWindowManager WindowManager { get; } = new Display();
        public MenuInflater MenuInflater => new MenuInflater(this);
        public ComponentName ComponentName => new ComponentName(GetType());
        public View CurrentFocus => Decor?.Focused;

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        protected internal virtual void OnNewIntent(Intent intent) { }
        protected internal virtual Dialog OnCreateDialog(int id) => null;
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected(IMenuItem item) => false;
        public virtual bool OnSearchRequested() => false;
        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back) return false;
            OnBackPressed();
            return true;
        }

        /// <summary>A tap released on a view clicks it.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            // Any Up event clicks ev.Target directly, and the call always returns true. Android
            // instead dispatches the touch through the window's view hierarchy.
            if (ev.Action == MotionEventActions.Up) ev.Target?.PerformClick();
            return true;
        }

        /// <summary>
        /// The feature is ignored and true is always returned, and SetTheme does nothing. On
        /// Android both change how the window is set up.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
        public void SetTheme(int resid) { }

        public virtual void SetContentView(int layoutResID)
        {
            Decor = new FrameLayout(this);
            Device.Current.Inflate(layoutResID, Decor, true, this);
        }

        public View FindViewById(int id) => Decor?.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public void StartActivityForResult(Intent intent, int requestCode) => Device.Current.StartActivity(this, intent, requestCode, this);
        public void SetResult(Result resultCode) => ResultCode = resultCode;
        public void SetResult(Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        public virtual void Finish() => Device.Current.Finish(this);
        public void RegisterForContextMenu(View view) => view.ContextMenuOwner = this;
        public void RunOnUiThread(Action action) => Device.Current.RunOnUiThread(action);
        /// <summary>
        /// No search UI opens; only the app data is recorded on the device.
        /// </summary>
        public void StartSearch(string initialQuery, bool selectInitialQuery, Bundle appSearchData, bool globalSearch) =>
            Device.Current.SearchAppData = appSearchData;

        public void ShowDialog(int id)
        {
            if (!ManagedDialogs.TryGetValue(id, out var dialog)) ManagedDialogs[id] = dialog = OnCreateDialog(id);
            dialog.Show();
        }

        /// <summary>
        /// This only forwards to ContentResolver.Query. Android's ManagedQuery also has the
        /// activity manage the returned cursor's lifecycle.
        /// </summary>
        public Database.ICursor ManagedQuery(Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) =>
            ContentResolver.Query(uri, projection, selection, selectionArgs, sortOrder);
    }

    /// <summary>An activity showing a list with the id android:id/list.</summary>
    public class ListActivity : Activity
    {
        public ListView ListView => FindViewById<ListView>(Android.Resource.Id.List);
        public IListAdapter ListAdapter { get => ListView.Adapter; set => ListView.Adapter = value; }
        protected internal virtual void OnListItemClick(ListView l, View v, int position, long id) { }

        public override void SetContentView(int layoutResID)
        {
            base.SetContentView(layoutResID);
            // The row position is passed as both position and id. Android passes the adapter's
            // item id as the last argument.
            ListView.ItemClick = (l, v, p) => OnListItemClick(l, v, p, p);
        }
    }

    public class ActionBar
    {
        public bool HomeAsUp { get; private set; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => HomeAsUp = showHomeAsUp;
    }

    public class Dialog : Java.Lang.Object
    {
        internal string TitleText, MessageText;
        internal View ContentView;
        internal bool Cancelable = true;

        public Dialog(Context context) { Context = context; }
        public Context Context { get; }
        public Window Window { get; } = new Window();
        public bool IsShowing { get; private set; }
        public event EventHandler CancelEvent;

        public void SetTitle(string title) => TitleText = title;
        public void SetTitle(int titleId) => TitleText = Context.GetString(titleId);
        public void SetCancelable(bool flag) => Cancelable = flag;
        /// <summary>
        /// Ignored here, so a touch outside never cancels the dialog.
        /// </summary>
        public void SetCanceledOnTouchOutside(bool cancel) { }
        public void Show() { if (!IsShowing) { IsShowing = true; Device.Current.ShowDialog(this); } }
        public void Dismiss() { if (IsShowing) { IsShowing = false; Device.Current.DismissDialog(this); } }
        public void Cancel() { CancelEvent?.Invoke(this, EventArgs.Empty); Dismiss(); }
    }

    public class AlertDialog : Dialog
    {
        internal readonly Dictionary<string, (string text, EventHandler<DialogClickEventArgs> handler)> Buttons =
            new Dictionary<string, (string, EventHandler<DialogClickEventArgs>)>();
        internal IListAdapter Items;
        internal EventHandler<DialogClickEventArgs> ItemsHandler;

        public AlertDialog(Context context) : base(context) { }
        public void SetMessage(string message) => MessageText = message;
        public void SetView(View view) => ContentView = view;

        /// <summary>Presses a button: its handler runs, then the dialog closes.</summary>
        internal bool Press(string which)
        {
            if (!Buttons.TryGetValue(which, out var button)) return false;
            button.handler?.Invoke(this, new DialogClickEventArgs(which == "positive" ? -1 : which == "negative" ? -2 : -3));
            Dismiss();
            return true;
        }

        internal void Choose(int position)
        {
            ItemsHandler?.Invoke(this, new DialogClickEventArgs(position));
            Dismiss();
        }

        public class Builder
        {
            readonly AlertDialog dialog;
            public Builder(Context context) { dialog = new AlertDialog(context); }
            Context Ctx => dialog.Context;
            public Builder SetTitle(int titleId) { dialog.SetTitle(titleId); return this; }
            public Builder SetTitle(string title) { dialog.SetTitle(title); return this; }
            public Builder SetMessage(string message) { dialog.MessageText = message; return this; }
            /// <summary>
            /// The icon is ignored, so the built dialog never has one.
            /// </summary>
            public Builder SetIcon(int iconId) => this;
            public Builder SetCancelable(bool cancelable) { dialog.Cancelable = cancelable; return this; }
            public Builder SetView(View view) { dialog.ContentView = view; return this; }
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Ctx.GetString(textId), handler);
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["positive"] = (text, handler); return this; }
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Ctx.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["negative"] = (text, handler); return this; }
            public Builder SetItems(int itemsId, EventHandler<DialogClickEventArgs> handler) => SetItems(Ctx.Resources.GetStringArray(itemsId), handler);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) =>
                SetAdapter(new ArrayAdapter<string>(Ctx, Android.Resource.Layout.SelectDialogItem, Android.Resource.Id.Text1, items), handler);
            public Builder SetAdapter(IListAdapter adapter, EventHandler<DialogClickEventArgs> handler) { dialog.Items = adapter; dialog.ItemsHandler = handler; return this; }
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }

    public enum ProgressDialogStyle { Spinner, Horizontal }

    public class ProgressDialog : AlertDialog
    {
        public ProgressDialog(Context context) : base(context) { }
        public bool Indeterminate { get; set; } = true;
        public int Progress { get; set; }
        internal ProgressDialogStyle Style;
        public void SetProgressStyle(ProgressDialogStyle style) => Style = style;

        public static ProgressDialog Show(Context context, string title, string message, bool indeterminate, bool cancelable)
        {
            // The ProgressDialog style is never set here, so it stays at its default, the first
            // member of ProgressDialogStyle.
            var dialog = new ProgressDialog(context) { TitleText = title, MessageText = message, Indeterminate = indeterminate, Cancelable = cancelable };
            dialog.Show();
            return dialog;
        }
    }

    [Flags] public enum NotificationFlags { OngoingEvent = 2, OnlyAlertOnce = 8, AutoCancel = 16 }
    [Flags] public enum PendingIntentFlags { UpdateCurrent = 0x08000000 }

    public class PendingIntent : Java.Lang.Object
    {
        internal Intent Intent;
        internal bool ForActivity;
        internal Context Context;
        /// <summary>
        /// The requestCode and flags are ignored in both factories, so an UpdateCurrent flag never
        /// merges extras into an earlier PendingIntent as it would on Android.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Context = context, Intent = intent, ForActivity = true };
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Context = context, Intent = intent };
    }

    public class Notification : Java.Lang.Object
    {
        internal string Title, Text;
        /// <summary>
        /// The icon is dropped and the ticker text becomes the title. On Android the ticker text is
        /// a separate status-bar text.
        /// </summary>
        public Notification(int icon, string tickerText) { Title = tickerText; }
        public PendingIntent ContentIntent { get; set; }
        public NotificationFlags Flags { get; set; }
        public RemoteViews ContentView { get; set; }

        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            Title = contentTitle; Text = contentText; ContentIntent = contentIntent;
        }

        internal string Describe() =>
            string.Join(" | ", new[] { Title, Text }.Concat(ContentView?.Describe() ?? Enumerable.Empty<string>()).Where(s => !string.IsNullOrEmpty(s)));

        public class Builder
        {
            readonly Notification notification = new Notification(0, null);
            public Builder(Context context) { }
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            /// <summary>
            /// The icon is ignored and the builder's context is unused.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Notification Notification => notification;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => Device.Current.Notify(id, notification);
        public void Cancel(int id) => Device.Current.CancelNotification(id);
    }

    public class SearchableInfo : Java.Lang.Object { }

    public class SearchManager : Java.Lang.Object
    {
        public const string Query = "query", AppData = "app_data";
        /// <summary>
        /// Always returns a new empty object. Android returns null for an activity that is not
        /// declared searchable.
        /// </summary>
        public SearchableInfo GetSearchableInfo(ComponentName componentName) => new SearchableInfo();
    }
}
