// The stand-in device's commands and its screen print.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

namespace StandIn
{
    public sealed partial class Device
    {
        Dialog TopDialog => dialogs.LastOrDefault();

        void Command(string command, string arg)
        {
            var words = arg.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (Top == null && command != "send" && command != "notification") { Write("! the app is not running"); return; }
            // A dialog is modal: the list, the menus and the action bar beneath it take no input.
            if (TopDialog != null && (command is "long" or "menu" or "up" || command == "item" && (TopDialog as AlertDialog)?.Items == null)) { Write("! a dialog is open"); return; }
            // An open context menu closes at any input but a choice from it.
            if (command != "menu" && command != "screen" && command != "wait") contextMenu = null;
            switch (command)
            {
                case "screen": case "wait": break;
                case "tap": Tap(arg); break;
                case "type": TypeText(words[0], words.Length > 1 ? words[1] : ""); break;
                case "keyboard": HideKeyboard(); break;
                case "item": ListClick(words, false); break;
                case "long": ListClick(words, true); break;
                case "menu": MenuCommand(arg); break;
                case "up": Up(); break;
                case "press": Press(arg); break;
                case "back": Back(); break;
                case "tab":
                    var tabs = Top.Decor?.Descendants().OfType<TabHost>().FirstOrDefault();
                    if (tabs == null) Write("! no tabs"); else tabs.CurrentTab = int.Parse(arg);
                    break;
                case "result": Answer(words[0] == "ok", words.Length > 1 ? words[1] : null); break;
                case "search": Search(arg); break;
                case "send": Send(words[0], words[1]); break;
                case "notification": TapNotification(int.Parse(arg)); break;
                default: Write("! unknown command: " + command); break;
            }
        }

        /// <summary>The view with that id name: in the top dialog if one shows, else on the screen.</summary>
        View FindView(string name)
        {
            var root = TopDialog != null ? TopDialog.ContentView : Top?.Decor;
            var view = root?.Descendants().FirstOrDefault(v => v.Shown && Table.Name("id", v.Id) == name);
            if (view == null) Write("! no view " + name);
            return view;
        }

        void Tap(string name)
        {
            if (TopDialog == null && Top is PreferenceActivity settings)
            {
                var preference = settings.FindPreference(name);
                if (preference != null) { preference.Tap(); return; }
            }
            var view = FindView(name);
            if (view == null) return;
            // Inside a dialog the tap calls PerformClick directly, so no touch events reach the
            // view or the dialog. On Android a tap always arrives as a pair of touch events.
            if (TopDialog != null) { view.PerformClick(); return; }
            int[] at = new int[2];
            view.GetLocationOnScreen(at);
            foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
                Top.DispatchTouchEvent(new MotionEvent { Action = action, Target = view, RawX = view.Width / 2f, RawY = at[1] + View.RowHeight / 2f });
        }

        void TypeText(string name, string text)
        {
            var field = name == "-" ? TopDialog?.ContentView?.Descendants().OfType<EditText>().FirstOrDefault() : FindView(name) as EditText;
            if (field == null) { Write("! no text field " + name); return; }
            field.RequestFocus();
            ShowKeyboard();
            field.Text = text;
        }

        /// <summary>item/long [PANE] N: a row of the top dialog's items, else of the screen's list (in the pane named).</summary>
        void ListClick(string[] words, bool longPress)
        {
            int n = int.Parse(words.Last());
            if (!longPress && TopDialog is AlertDialog alert && alert.Items != null)
            {
                if (n < alert.Items.Count) alert.Choose(n); else Write("! no item " + n);
                return;
            }
            var lists = Top.Decor.Descendants().OfType<ListView>().Where(l => l.Shown).ToList();
            var list = words.Length > 1
                ? lists.FirstOrDefault(l => Ancestors(l).Any(a => Table.Name("id", a.Id) == words[0]))
                : lists.FirstOrDefault();
            if (list == null || n >= (list.Adapter?.Count ?? 0)) { Write("! no row " + n); return; }
            if (!longPress) { list.Click(n); return; }

            // The row id given is the position n, not the adapter's GetItemId for that row, which
            // is the id Android puts in AdapterContextMenuInfo.
            var info = new AdapterView.AdapterContextMenuInfo(list.Adapter.GetView(n, null, list), n, n);
            var menu = new Menu { Info = info };
            foreach (var v in Ancestors(list).Where(v => v.ContextMenuOwner != null))
            {
                if (v.ContextMenuOwner is Fragment f) f.OnCreateContextMenu(menu, v, info);
                else ((Activity)v.ContextMenuOwner).OnCreateContextMenu(menu, v, info);
            }
            if (menu.Items.Count > 0) { contextMenu = menu; contextActivity = Top; }
        }

        static IEnumerable<View> Ancestors(View v) { for (; v != null; v = v.Parent) yield return v; }

        IEnumerable<Fragment> Fragments(Activity a) => (a as FragmentActivity)?.SupportFragmentManager.Added.ToList() ?? new List<Fragment>();

        Menu OptionsMenu()
        {
            var menu = new Menu();
            // The options menu is built anew on every menu command and OnPrepareOptionsMenu is
            // never called. Android creates the options menu once and calls onPrepareOptionsMenu
            // each time the menu opens.
            Top.OnCreateOptionsMenu(menu);
            foreach (var f in Fragments(Top).Where(f => f.HasOptionsMenu)) f.OnCreateOptionsMenu(menu, Top.MenuInflater);
            return menu;
        }

        /// <summary>menu: list the options menu; menu NAME: choose an item of the open context menu, else of the options menu.</summary>
        void MenuCommand(string name)
        {
            var menu = contextMenu ?? OptionsMenu();
            if (name == "")
            {
                Write("options menu:");
                for (int i = 0; i < menu.Items.Count; i++) Write("  " + i + ": " + ItemText(menu.Items[i]));
                return;
            }
            var item = menu.Items.FirstOrDefault(i => Table.Name("id", i.ItemId) == name)
                ?? (int.TryParse(name, out int n) && n < menu.Items.Count ? menu.Items[n] : null);
            if (item == null || !item.IsEnabled) { Write("! no enabled menu item " + name); return; }
            if (menu == contextMenu)
            {
                contextMenu = null;
                if (!contextActivity.OnContextItemSelected(item)) Fragments(contextActivity).Any(f => f.OnContextItemSelected(item));
            }
            else if (!Top.OnOptionsItemSelected(item)) Fragments(Top).Where(f => f.HasOptionsMenu).Any(f => f.OnOptionsItemSelected(item));
        }

        string ItemText(IMenuItem item) => Table.Name("id", item.ItemId) + " \"" + item.Title + "\"" + (item.IsEnabled ? "" : " (disabled)");

        void Up()
        {
            if (Top?.ActionBar.HomeAsUp != true) { Write("! no up button"); return; }
            var home = new Android.Views.MenuItem { ItemId = Android.Resource.Id.Home };
            if (!Top.OnOptionsItemSelected(home)) Fragments(Top).Any(f => f.OnOptionsItemSelected(home));
        }

        void Press(string which)
        {
            if (!(TopDialog is AlertDialog alert) || !alert.Press(which)) Write("! no " + which + " button");
        }

        /// <summary>Back closes the keyboard, the context menu, an outside activity, a cancelable dialog, else goes to the activity.</summary>
        void Back()
        {
            if (KeyboardShown) HideKeyboard();
            else if (contextMenu != null) contextMenu = null;
            else if (waiting != null) Answer(false, null);
            else if (TopDialog != null) { if (TopDialog.Cancelable) TopDialog.Cancel(); }
            else if (Top != null) Top.OnKeyDown(Keycode.Back, new KeyEvent(KeyEventActions.Down, Keycode.Back));
        }

        void Answer(bool ok, string uri)
        {
            if (waiting == null) { Write("! no outside activity waits"); return; }
            var (requester, code) = waiting.Value;
            waiting = null;
            DeliverResult(requester, code, ok ? Result.Ok : Result.Canceled, ok ? new Intent().SetData(Android.Net.Uri.Parse(uri)) : null);
        }

        /// <summary>The search UI hands the query to the searchable activity that the top activity names.</summary>
        void Search(string query)
        {
            var name = Top?.GetType().GetCustomAttributes(typeof(MetaDataAttribute), false).Cast<MetaDataAttribute>()
                .FirstOrDefault(m => m.Name == "android.app.default_searchable")?.Value;
            var intent = new Intent(Intent.ActionSearch).SetClass(Top, name == null ? null : TypeNamed(name));
            intent.PutExtra(SearchManager.Query, query);
            if (SearchAppData != null) intent.PutExtra(SearchManager.AppData, SearchAppData);
            StartActivity(Top, intent, -1, null);
        }

        void Send(string path, string mime)
        {
            var intent = new Intent(Intent.ActionSend).SetType(mime);
            intent.PutExtra(Intent.ExtraStream, Android.Net.Uri.FromFile(new Java.IO.File(path)));
            if (Resolve(intent) == null) { Write("! no activity of the app takes " + intent); return; }
            StartActivity(null, intent, -1, null);
        }

        void TapNotification(int id)
        {
            Notification n;
            lock (notifications) notifications.TryGetValue(id, out n);
            if (n == null) { Write("! no notification " + id); return; }
            if (n.Flags.HasFlag(NotificationFlags.AutoCancel)) CancelNotification(id);
            var pending = n.ContentIntent;
            // Only a content intent that starts an activity runs. A broadcast or service pending
            // intent does nothing on tap here, whereas Android sends any content intent.
            try { if (pending?.ForActivity == true) StartActivity(pending.Context, pending.Intent, -1, null); }
            catch (ActivityNotFoundException e) { Event("notification intent not sent: " + e.Message); }   // the system logs it; the app goes on
        }

        // ---- the screen ----

        void PrintScreen()
        {
            var top = Top;
            if (top == null) { Write("=== (home screen) ==="); return; }
            Write("=== " + top.Title + (top.ActionBar.HomeAsUp ? " [up]" : "") + " ===");
            if (top is PreferenceActivity settings)
                foreach (var p in settings.Preferences)
                    Write("  " + (p.IsCategory ? "-- " + p.Title + " --" : p.Key + " \"" + p.Title + "\"" + (p.Describe() == null ? "" : ": " + p.Describe())));
            if (top.Decor != null) PrintViews(top.Decor, "  ");
            if (KeyboardShown) Write("  (keyboard shown)");
            if (waiting != null) Write("  (waiting for an outside activity)");
            if (contextMenu != null)
            {
                Write("  context menu: " + contextMenu.Header);
                foreach (var item in contextMenu.Items)   // an item with no id name shows its position, which `menu N` takes
                    Write("    " + (Table.Name("id", item.ItemId) == null ? contextMenu.Items.IndexOf(item) + "" : "") + ItemText(item));
            }
            foreach (var d in dialogs) PrintDialog(d);
        }

        void PrintViews(View root, string indent)
        {
            foreach (var v in root.Descendants().Where(v => v.Shown))
            {
                if (v is ListView list)
                {
                    Write(indent + (Table.Name("id", v.Id) ?? "-") + " ListView:");
                    int i = 0;
                    foreach (var row in list.Rows()) Write(indent + "  [" + i++ + "] " + RowText(row));
                    continue;
                }
                if (Ancestors(v).Skip(1).Any(a => a is ListView)) continue;
                var shown = v.Describe();
                if (shown == null) continue;
                Write(indent + (Table.Name("id", v.Id) ?? "-") + " " + v.GetType().Name + ": " + shown
                    + (v.Enabled ? "" : " (disabled)") + (v.Selected ? " (selected)" : ""));
            }
        }

        string RowText(View row) => string.Join(" ", row.Descendants().Where(v => v.Shown).Select(v => v.Describe()).Where(s => s != null));

        void PrintDialog(Dialog d)
        {
            Write("  [dialog]" + (string.IsNullOrEmpty(d.TitleText) ? "" : " \"" + d.TitleText + "\""));
            if (!string.IsNullOrEmpty(d.MessageText)) Write("    message: " + d.MessageText);
            if (d is ProgressDialog p && p.Style == ProgressDialogStyle.Horizontal) Write("    progress " + p.Progress + "/100");
            if (d.ContentView != null) PrintViews(d.ContentView, "    ");
            if (d is AlertDialog a)
            {
                if (a.Items != null)
                    for (int i = 0; i < a.Items.Count; i++) Write("    [" + i + "] " + RowText(a.Items.GetView(i, null, null)));
                foreach (var b in a.Buttons) Write("    " + b.Key + ": \"" + b.Value.text + "\"");
            }
        }
    }
}
