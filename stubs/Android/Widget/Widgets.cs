// Stand-in for Android's widgets, adapters, graphics, text and web view classes the app calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using StandIn;

namespace Java.Lang { public interface ICharSequence { } }

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b) { R = r; G = g; B = b; }
        public int R { get; } public int G { get; } public int B { get; }
        /// <summary>
        /// Only the last six hex digits are kept, so any alpha byte is dropped: "#80FF0000" gives
        /// 255, 0, 0. Android also accepts color names such as "red", which throw FormatException
        /// here.
        /// </summary>
        public static Color ParseColor(string s)
        {
            var hex = s.TrimStart('#');
            int v = Convert.ToInt32(hex.Substring(Math.Max(0, hex.Length - 6)), 16);
            return new Color((v >> 16) & 255, (v >> 8) & 255, v & 255);
        }
    }
}

namespace Android.Text
{
    [Flags] public enum InputTypes { TextVariationEmailAddress = 0x20, TextFlagNoSuggestions = 0x80000 }
    public interface ISpanned : Java.Lang.ICharSequence { }
    public class TextChangedEventArgs : EventArgs { }
    public static class Html
    {
        /// <summary>
        /// Holds plain text only. Android's Html.FromHtml keeps styling as spans and turns
        /// &lt;br&gt; into a line break, but here every tag is simply removed.
        /// </summary>
        class Spanned : Java.Lang.Object, ISpanned { internal string Text; public override string ToString() => Text; }
        /// <summary>The text of an HTML fragment, its tags left out.</summary>
        public static ISpanned FromHtml(string source) =>
            new Spanned { Text = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(source, "<[^>]*>", "")) };
    }
}
namespace Android.Text.Method { public class ScrollingMovementMethod { } }
namespace Android.Text.Format { public class DateUtils { } }
namespace Android.Support.V4.Widget { public class DrawerLayout { } }

namespace Android.Webkit
{
    public enum ClientError { Unknown = -1 }
    public class SslErrorHandler { public void Cancel() { } }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url) => false;
        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl) { }
        /// <summary>
        /// Does nothing here, whereas Android's default cancels the load through the handler.
        /// </summary>
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Net.Http.SslError error) { }
    }

    public class WebSettings
    {
        public enum RenderPriority { Normal, High }
        public bool JavaScriptEnabled { get; set; }
        public bool LoadsImagesAutomatically { get; set; }
        public void SetRenderPriority(RenderPriority priority) { }
        public void SetAppCacheEnabled(bool flag) { }
    }

    /// <summary>Draws nothing: it shows the address it loaded.</summary>
    public class WebView : ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        public void SetWebViewClient(WebViewClient client) { }
        public void LoadUrl(string url) => Url = url;
        public void LoadData(string data, string mimeType, string encoding) => Url = "data:" + mimeType;
        /// <summary>
        /// Always false, because no history is kept. Android answers true once a page has been left
        /// for another.
        /// </summary>
        public bool CanGoBack() => false;
        public void GoBack() { }
        internal override string Describe() => Url;
    }

    public class MimeTypeMap
    {
        /// <summary>
        /// Only these sixteen extensions are known. Android's table holds many more, so other
        /// extensions give null here.
        /// </summary>
        static readonly Dictionary<string, string> Types = new Dictionary<string, string>
        {
            ["txt"] = "text/plain", ["html"] = "text/html", ["htm"] = "text/html", ["xml"] = "text/xml", ["pdf"] = "application/pdf",
            ["doc"] = "application/msword", ["xls"] = "application/vnd.ms-excel", ["zip"] = "application/zip",
            ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["png"] = "image/png", ["gif"] = "image/gif",
            ["mp3"] = "audio/mpeg", ["wav"] = "audio/x-wav", ["mp4"] = "video/mp4", ["3gp"] = "video/3gpp",
        };
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        public string GetMimeTypeFromExtension(string extension) => Types.TryGetValue(extension ?? "", out var t) ? t : null;
    }
}

namespace Android.Widget
{
    public enum Orientation { Horizontal, Vertical }
    public enum ToastLength { Short, Long }

    public class Toast
    {
        readonly string text;
        Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Device.Current.Event("toast: " + text);
    }

    public class TextView : View
    {
        string text = "";
        internal int LeftDrawable;
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public enum BufferType { Normal, Editable, Spannable }
        public event EventHandler<Text.TextChangedEventArgs> TextChanged;
        public Text.InputTypes InputType { get; set; }
        public int CompoundDrawablePadding { get; set; }

        public virtual string Text
        {
            get => text;
            // Setting the same text again raises no TextChanged here, whereas Android's setText
            // notifies its watchers every time. Null is stored as "".
            set { if (text == (value ?? "")) return; text = value ?? ""; TextChanged?.Invoke(this, new Text.TextChangedEventArgs()); }
        }
        /// <summary>
        /// Reading gives null here, whereas Android returns the view's text.
        /// </summary>
        public Java.Lang.ICharSequence TextFormatted { get => null; set => Text = value?.ToString(); }
        public void SetText(string text, BufferType type) => Text = text;
        public void SetText(int resid, BufferType type) => Text = Context.GetString(resid);
        public void SetTextColor(Graphics.Color color) { }
        public void SetSingleLine(bool singleLine) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int left, int top, int right, int bottom) => LeftDrawable = left;

        internal override string Describe() =>
            (LeftDrawable != 0 ? "[" + Device.Current.Table.Name("drawable", LeftDrawable) + "] " : "") + Quote(Text);
        internal static string Quote(string s) => "\"" + s + "\"";
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }
        /// <summary>
        /// Any positions are accepted here, whereas Android throws IndexOutOfBoundsException for a
        /// position beyond the text's length.
        /// </summary>
        public void SetSelection(int start, int stop) { SelectionStart = start; SelectionEnd = stop; }
        public override string Text { get => base.Text; set { SetSelection(0, 0); base.Text = value; } }   // new text holds no selection
        public void SelectAll() => SetSelection(0, Text.Length);
        internal override void OnClicked() { RequestFocus(); Device.Current.ShowKeyboard(); }
        internal override string Describe() =>
            Quote(Text) + (SelectionEnd > SelectionStart && SelectionEnd <= Text.Length ? " selected " + Quote(Text.Substring(SelectionStart, SelectionEnd - SelectionStart)) : "")
            + (IsFocused ? " (focused)" : "");
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class CompoundButton : Button
    {
        bool isChecked;
        public CompoundButton(Context context) : base(context) { }
        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); }
        }
        internal override void OnClicked() => Checked = !Checked;
        internal override string Describe() => (Checked ? "[x] " : "[ ] ") + Quote(Text);
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        internal int Drawable;
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public void SetImageResource(int resId) => Drawable = resId;
        internal override string Describe() => Drawable == 0 ? null : "[" + Device.Current.Table.Name("drawable", Drawable) + "]";
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }
        public new class LayoutParams : ViewGroup.LayoutParams { public LayoutParams(int width, int height) : base(width, height) { } }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        /// <summary>
        /// Scrolls nothing and always returns true, whereas Android returns whether the view moved.
        /// </summary>
        public bool PageScroll(FocusSearchDirection direction) => true;
    }

    public class TabWidget : LinearLayout
    {
        public TabWidget(Context context) : base(context) { }
        public TabWidget(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    /// <summary>Tabs whose indicators sit in android:id/tabs; only the current tab's content shows.</summary>
    public class TabHost : FrameLayout
    {
        readonly List<TabSpec> tabs = new List<TabSpec>();
        int current;
        public TabHost(Context context) : base(context) { }
        public TabHost(Context context, IAttributeSet attrs) : base(context, attrs) { }

        /// <summary>
        /// Does nothing here. Android needs Setup before AddTab, but this stub instead looks up
        /// android:id/tabs on each AddTab.
        /// </summary>
        public void Setup() { }
        public TabSpec NewTabSpec(string tag) => new TabSpec();

        public void AddTab(TabSpec tabSpec)
        {
            tabSpec.Indicator = new TextView(Context) { Text = tabSpec.Label };
            tabSpec.Indicator.Click += (s, e) => CurrentTab = tabs.IndexOf(tabSpec);
            FindViewById<TabWidget>(Android.Resource.Id.Tabs).AddView(tabSpec.Indicator);
            tabs.Add(tabSpec);
            CurrentTab = current;
        }

        public int CurrentTab
        {
            get => current;
            set
            {
                // Any index is accepted here. An index out of range deselects and hides every tab,
                // whereas Android's setCurrentTab ignores it.
                current = value;
                for (int i = 0; i < tabs.Count; i++)
                {
                    tabs[i].Indicator.Selected = i == value;
                    var content = FindViewById(tabs[i].ContentId);
                    if (content != null) content.Visibility = i == value ? ViewStates.Visible : ViewStates.Gone;
                }
            }
        }

        public class TabSpec
        {
            internal int ContentId;
            internal string Label;
            internal TextView Indicator;
            public TabSpec SetContent(int viewId) { ContentId = viewId; return this; }
            public TabSpec SetIndicator(string label) { Label = label; return this; }
        }
    }

    public class SearchView : View
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Iconified { get; set; }
        public void SetSearchableInfo(App.SearchableInfo searchable) { }
    }

    /// <summary>The views of a notification's layout, kept as what they show.</summary>
    public class RemoteViews : Java.Lang.Object
    {
        readonly SortedDictionary<int, string> shown = new SortedDictionary<int, string>();
        public RemoteViews(string packageName, int layoutId) { }
        public void SetImageViewResource(int viewId, int srcId) { }
        public void SetTextViewText(int viewId, string text) => shown[viewId] = text;
        /// <summary>
        /// Progress and max are recorded even when indeterminate is true, for example "progress
        /// 3/10". Android ignores both of them in that case.
        /// </summary>
        public void SetProgressBar(int viewId, int max, int progress, bool indeterminate) => shown[viewId] = "progress " + progress + "/" + max;
        internal IEnumerable<string> Describe() => shown.Values;
    }

    public interface IListAdapter
    {
        int Count { get; }
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        public abstract int Count { get; }
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        /// <summary>
        /// Does nothing, since ListView.Rows asks the adapter afresh each time.
        /// </summary>
        public void NotifyDataSetChanged() { }
    }

    /// <summary>Keeps its own copy of the items; each row shows an item's text in a TextView.</summary>
    public class ArrayAdapter<T> : BaseAdapter
    {
        readonly List<T> items;
        readonly int resource, textViewId;
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : this(context, textViewResourceId, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, T[] objects) : this(context, resource, textViewResourceId, (IList<T>)objects) { }
        ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
        {
            Context = context; this.resource = resource; textViewId = textViewResourceId; items = new List<T>(objects);
        }

        public Context Context { get; }
        public override int Count => items.Count;
        public T GetItem(int position) => items[position];
        public void Add(T item) => items.Add(item);
        public void Remove(T item) => items.Remove(item);
        public void Clear() => items.Clear();

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? new LayoutInflater(Context).Inflate(resource, parent, false);
            var text = (TextView)(textViewId == 0 ? view : view.FindViewById(textViewId));
            text.Text = items[position]?.ToString();
            return view;
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public class AdapterContextMenuInfo : Java.Lang.Object, IContextMenuContextMenuInfo
        {
            public AdapterContextMenuInfo(View targetView, int position, long id) { TargetView = targetView; Position = position; Id = id; }
            public View TargetView { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public class ListView : AdapterView
    {
        internal Action<ListView, View, int> ItemClick;
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public IListAdapter Adapter { get; set; }
        public void SetSelection(int position) { }

        /// <summary>The row view of each item, as the adapter makes it.</summary>
        internal IEnumerable<View> Rows() => Enumerable.Range(0, Adapter?.Count ?? 0).Select(i => Adapter.GetView(i, null, this));

        internal bool Click(int position)
        {
            if (Adapter == null || position < 0 || position >= Adapter.Count) return false;
            ItemClick?.Invoke(this, Adapter.GetView(position, null, this), position);
            return true;
        }
    }
}
