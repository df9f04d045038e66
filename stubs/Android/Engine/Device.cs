// The stand-in device: loads the app, runs its activities on one UI thread, takes commands and prints the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public sealed partial class Device
    {
        public static Device Current { get; private set; }

        internal readonly Assembly App;
        internal readonly string AppDir;
        internal readonly bool Large;
        internal readonly Manifest Manifest;
        internal readonly Android.Content.Res.Resources Res;
        internal readonly ResourceTable Table;
        internal readonly Prefs Prefs;
        internal readonly ContactsProvider Contacts;
        internal int ScreenWidth => Large ? 1280 : 480;
        internal int ScreenHeight => 800;
        internal string DataDir => "/data/data/" + Manifest.Package;
        internal string ExternalFilesDir => "/sdcard/Android/data/" + Manifest.Package + "/files";
        internal Bundle SearchAppData;
        internal bool KeyboardShown;

        readonly List<Activity> stack = new List<Activity>();
        readonly List<Dialog> dialogs = new List<Dialog>();
        readonly SortedDictionary<int, Notification> notifications = new SortedDictionary<int, Notification>();
        readonly List<Fragment> created = new List<Fragment>();
        Menu contextMenu;
        Activity contextActivity;
        (object requester, int code)? waiting;
        readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        int background;
        readonly int uiThread = Environment.CurrentManagedThreadId;
        readonly TextWriter echo;
        readonly StringBuilder printed = new StringBuilder();
        bool closed;

        /// <summary>Loads the app from its assembly; --fresh clears the app's data first.</summary>
        public Device(string appAssemblyPath, bool large, bool fresh, TextWriter echo)
        {
            Current = this;
            this.echo = echo;
            Large = large;
            AppDir = Path.GetDirectoryName(Path.GetFullPath(appAssemblyPath));
            var context = System.Runtime.Loader.AssemblyLoadContext.GetLoadContext(typeof(Device).Assembly);
            App = context.LoadFromAssemblyPath(Path.GetFullPath(appAssemblyPath));
            Manifest = new Manifest(Path.Combine(AppDir, "Properties", "AndroidManifest.xml"));
            if (fresh)
                foreach (var dir in new[] { DataDir, Path.GetDirectoryName(ExternalFilesDir) })
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(DataDir);
            Directory.CreateDirectory("/sdcard");
            Table = new ResourceTable(App, AppDir, large);
            Res = new Android.Content.Res.Resources(Table);
            Prefs = new Prefs(Path.Combine(DataDir, "shared_prefs", Manifest.Package + "_preferences.xml"));
            Contacts = new ContactsProvider(Path.Combine(Path.GetDirectoryName(typeof(Device).Assembly.Location), "contacts.txt"));
        }

        /// <summary>Starts the launcher activity; returns what the device printed.</summary>
        public string Start()
        {
            var launcher = App.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            return Run(() => StartActivity(null, new Intent(Intent.ActionMain).SetClass(null, launcher), -1, null));
        }

        /// <summary>Runs one command line; returns what the device printed for it.</summary>
        public string Execute(string line)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return "";
            var parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            if (parts[0] == "quit") return "";
            return Run(() => Command(parts[0], arg));
        }

        string Run(Action command)
        {
            lock (printed) printed.Clear();
            Guard(command);
            RunUntilIdle();
            PrintScreen();
            lock (printed) return printed.ToString();
        }

        // ---- output ----

        internal void Write(string line)
        {
            lock (printed)
            {
                printed.AppendLine(line);
                echo?.WriteLine(line);
            }
        }

        internal void Event(string text) => Write("* " + text);

        internal void Crash(Exception e)
        {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            Event("crash: " + e.GetType().Name + ": " + e.Message);
            Console.Error.WriteLine(e);
        }

        void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Crash(e); }
        }

        // ---- the UI thread ----

        internal void Post(Action action) => queue.Add(action);
        internal void BeginBackground() => Interlocked.Increment(ref background);
        internal void EndBackground() => Interlocked.Decrement(ref background);

        internal void RunOnUiThread(Action action)
        {
            if (Environment.CurrentManagedThreadId == uiThread) action();
            else Post(action);
        }

        /// <summary>Runs posted work until the queue is empty and no background task runs.</summary>
        void RunUntilIdle()
        {
            var deadline = DateTime.UtcNow.AddSeconds(120);
            while (true)
            {
                if (queue.TryTake(out var action, 10)) { Guard(action); continue; }
                if (Volatile.Read(ref background) == 0 && queue.Count == 0) break;
                if (DateTime.UtcNow > deadline) { Event("still busy"); break; }
            }
            if (stack.Count == 0 && !closed) { closed = true; Event("app closed"); }
        }

        // ---- activities ----

        internal Activity Top => stack.LastOrDefault();

        /// <summary>The app's activity an intent names or whose intent filter takes it; null when none does.</summary>
        internal Type Resolve(Intent intent)
        {
            if (intent.Component != null) return intent.Component;
            // An implicit intent matches here on the filter's action and MIME type alone. Android
            // also requires the intent's categories, such as the default category, and matches the
            // data scheme.
            return App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) &&
                t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(intent.Action) &&
                    (f.DataMimeType == null || MimeMatches(f.DataMimeType, intent.Type))));
        }

        static bool MimeMatches(string pattern, string type) =>
            type != null && (pattern == type || pattern.EndsWith("/*") && type.StartsWith(pattern.Substring(0, pattern.Length - 1)));

        internal bool CanView(string type) =>
            type != null && new[] { "text/*", "image/*", "audio/*", "video/*", "application/pdf" }.Any(p => MimeMatches(p, type) || p == type);

        internal void StartActivity(Context from, Intent intent, int requestCode, object requester)
        {
            var type = Resolve(intent);
            if (type == null)
            {
                bool handled = intent.Action == Intent.ActionView ? intent.Type == null || CanView(intent.Type)
                    : intent.Action == Intent.ActionPick || intent.Action == Intent.ActionGetContent;
                if (!handled) throw new ActivityNotFoundException("No activity found to handle " + intent);
                Event("intent sent outside the app: " + intent);
                if (requestCode >= 0) waiting = (requester, requestCode);
                return;
            }
            if (!typeof(Activity).IsAssignableFrom(type) || type.GetCustomAttribute<ActivityAttribute>() == null)   // no [Activity]: not in the manifest
                throw new ActivityNotFoundException("Unable to find explicit activity class " + type.FullName + "; have you declared this activity in your AndroidManifest.xml?");
            Post(() => Launch(type, intent, requestCode, requester));
        }

        void Launch(Type type, Intent intent, int requestCode, object requester)
        {
            if (intent.Flags.HasFlag(ActivityFlags.ClearTop))
            {
                int at = stack.FindIndex(a => a.GetType() == type);
                if (at >= 0) foreach (var a in stack.Skip(at).Reverse().ToList()) Finish(a);
            }
            var below = Top;
            if (below != null && below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) Finish(below, false);

            var activity = (Activity)Activator.CreateInstance(type, true);
            activity.Intent = intent;
            activity.RequestCode = requestCode;
            activity.Requester = requester;
            activity.Title = Table.Resolve(type.GetCustomAttribute<ActivityAttribute>()?.Label) ?? type.Name;
            stack.Add(activity);
            closed = false;
            KeyboardShown = false;
            Event("activity started: " + type.Name);
            // Launch calls OnCreate, always with a null bundle, and then OnWindowFocusChanged, but
            // never OnStart or OnResume. Android runs onStart and onResume after onCreate.
            activity.OnCreate(null);
            foreach (var f in created.ToList()) f.OnActivityCreated(null);
            created.Clear();
            Relayout();
            activity.OnWindowFocusChanged(true);
        }

        internal void FragmentFromLayout(Fragment fragment) => created.Add(fragment);

        internal void Finish(Activity activity) => Finish(activity, true);

        void Finish(Activity activity, bool deliverResult)
        {
            if (activity.Finished) return;
            activity.Finished = true;
            stack.Remove(activity);
            KeyboardShown = false;
            Event("activity finished: " + activity.GetType().Name);
            // The finished activity goes straight to OnDestroy, with no OnPause or OnStop call
            // first, which Android makes before onDestroy.
            activity.OnDestroy();
            var requester = activity.Requester;
            if (deliverResult && requester != null && activity.RequestCode >= 0)
                Post(() => DeliverResult(requester, activity.RequestCode, activity.ResultCode, activity.ResultData));
            if (Top != null && Top != activity) Post(() => { if (Top != null && !Top.Finished) { Relayout(); Top.OnWindowFocusChanged(true); } });
        }

        void DeliverResult(object requester, int code, Result result, Intent data)
        {
            if (requester is Fragment f) { if (f.Activity != null) f.OnActivityResult(code, (int)result, data); }
            else if (requester is Activity a && !a.Finished) a.OnActivityResult(code, result, data);
        }

        // ---- dialogs, notifications, keyboard ----

        internal void ShowDialog(Dialog dialog)
        {
            dialogs.Add(dialog);
            Event("dialog shown: " + (Describe(dialog) ?? dialog.GetType().Name));
        }

        internal void DismissDialog(Dialog dialog)
        {
            if (!dialogs.Remove(dialog)) return;
            Event("dialog dismissed: " + (Describe(dialog) ?? dialog.GetType().Name));
            if (dialog.ContentView?.Root.Focused is EditText) HideKeyboard();
        }

        static string Describe(Dialog d) => new[] { d.TitleText, d.MessageText }.FirstOrDefault(s => !string.IsNullOrEmpty(s))?.Split('\n')[0];

        internal void Notify(int id, Notification notification)
        {
            bool update;
            lock (notifications) { update = notifications.ContainsKey(id); notifications[id] = notification; }
            Event("notification " + id + (update ? " updated: " : " posted: ") + notification.Describe());
        }

        internal void CancelNotification(int id)
        {
            lock (notifications) if (!notifications.Remove(id)) return;
            Event("notification " + id + " cancelled");
        }

        internal void ShowKeyboard()
        {
            if (KeyboardShown) return;
            KeyboardShown = true;
            Relayout();
        }

        internal void HideKeyboard()
        {
            if (!KeyboardShown) return;
            KeyboardShown = false;
            Relayout();
        }

        /// <summary>Lays the top window out again: its containers get the height the soft keyboard leaves.</summary>
        void Relayout()
        {
            // The soft keyboard always takes a fixed 350 pixels of a fixed 800-pixel screen. On a
            // real device the keyboard height and the screen size vary.
            var spec = View.MeasureSpec.MakeMeasureSpec(ScreenHeight - (KeyboardShown ? 350 : 0), 0);
            foreach (var g in Top?.Decor?.Descendants().OfType<ViewGroup>().ToList() ?? new List<ViewGroup>())
                g.Measure(View.MeasureSpec.MakeMeasureSpec(ScreenWidth, 0), spec);
        }

        // ---- inflating resources ----

        internal View Inflate(int layoutId, ViewGroup root, bool attach, Context context)
        {
            var view = layoutId == Android.Resource.Layout.SelectDialogItem
                ? new TextView(context) { Id = Android.Resource.Id.Text1 }
                : Build(Table.Load("layout", layoutId), context);
            if (!attach || root == null) return view;
            root.AddView(view);
            return root;
        }

        View Build(XElement e, Context context)
        {
            string Attr(string name) => (string)e.Attribute(ResourceTable.AndroidNs + name);
            View view;
            if (e.Name.LocalName == "fragment")
            {
                var fragment = (Fragment)Activator.CreateInstance(TypeNamed(Attr("name") ?? (string)e.Attribute("class")));
                view = ((FragmentActivity)context).SupportFragmentManager.Attach(fragment, Table.Ref(Attr("id")), Attr("tag"), null);
                FragmentFromLayout(fragment);
            }
            else
            {
                var type = TypeNamed(e.Name.LocalName);
                var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(Android.Util.IAttributeSet) });
                view = (View)(withAttrs != null ? withAttrs.Invoke(new object[] { context, new AttributeSet(e) }) : Activator.CreateInstance(type, context));
            }
            if (Attr("id") != null) view.Id = Table.Ref(Attr("id"));
            if (view is TextView text && Attr("text") != null) text.Text = Table.Resolve(Attr("text"));
            if (view is ImageView image && Attr("src") != null) image.SetImageResource(Table.Ref(Attr("src")));
            if (view is CompoundButton check && Attr("checked") == "true") check.Checked = true;
            if (Attr("enabled") == "false") view.Enabled = false;
            if (Attr("visibility") != null) view.Visibility = Attr("visibility") == "gone" ? ViewStates.Gone : Attr("visibility") == "invisible" ? ViewStates.Invisible : ViewStates.Visible;
            // Every inflated view gets a match-parent width and a wrap-content height, whatever
            // its layout_width and layout_height say. Android's LayoutInflater builds the layout
            // parameters from those attributes.
            view.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            if (view is ViewGroup group && e.Name.LocalName != "fragment")
                foreach (var child in e.Elements()) group.AddView(Build(child, context));
            return view;
        }

        /// <summary>A view or fragment class by its layout name: a framework view's simple name, or a full Java-style name.</summary>
        Type TypeNamed(string name)
        {
            var own = typeof(Device).Assembly.GetTypes();
            var type = name.Contains('.')
                ? App.GetTypes().Concat(own).FirstOrDefault(t => string.Equals(t.FullName, name, StringComparison.OrdinalIgnoreCase))
                : own.FirstOrDefault(t => t.Name == name && typeof(View).IsAssignableFrom(t));
            return type ?? throw new TypeLoadException("no view class " + name);
        }

        internal void InflateMenu(int menuRes, Menu menu, Context context)
        {
            // Only id, title, enabled and actionViewClass are read from each item. Other
            // attributes that Android's MenuInflater applies, such as icon or showAsAction, are
            // ignored here.
            foreach (var e in Table.Load("menu", menuRes).Descendants("item"))
            {
                string Attr(string name) => (string)e.Attribute(ResourceTable.AndroidNs + name);
                var item = menu.AddItem(new Android.Views.MenuItem { ItemId = Table.Ref(Attr("id")), Title = Table.Resolve(Attr("title")) });
                if (Attr("enabled") == "false") item.SetEnabled(false);
                if (Attr("actionViewClass") != null) item.ActionView = (View)Activator.CreateInstance(TypeNamed(Attr("actionViewClass")), context);
            }
        }

        internal IEnumerable<Preference> InflatePreferences(int xmlId, Context context)
        {
            foreach (var e in Table.Load("xml", xmlId).Descendants())
            {
                string Attr(string name) => (string)e.Attribute(ResourceTable.AndroidNs + name);
                Preference p = e.Name.LocalName switch
                {
                    "CheckBoxPreference" => new CheckBoxPreference(context),
                    "ListPreference" => new ListPreference(context)
                    {
                        Entries = Table.Array(Table.Ref(Attr("entries"))), EntryValues = Table.Array(Table.Ref(Attr("entryValues")))
                    },
                    "PreferenceCategory" => new Preference(context) { IsCategory = true },
                    _ => new Preference(context)
                };
                p.Key = Attr("key");
                p.Title = Table.Resolve(Attr("title"));
                p.Summary = Table.Resolve(Attr("summary"));
                if (Attr("defaultValue") != null) p.SetDefault(Attr("defaultValue"));
                yield return p;
            }
        }
    }
}
