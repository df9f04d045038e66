// Stand-in for Android's view classes the app calls (View, ViewGroup, menus, inflaters, input events, windows).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using StandIn;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum WindowFeatures { NoTitle = 1 }
    [Flags] public enum SoftInput { StateHidden = 2, AdjustResize = 16 }
    public enum FocusSearchDirection { Down = 130 }
    public enum Keycode { Back = 4 }
    public enum KeyEventActions { Down, Up }
    public enum MotionEventActions { Down, Up }

    public class KeyEvent : Java.Lang.Object
    {
        /// <summary>
        /// The action and key code are ignored.
        /// </summary>
        public KeyEvent(KeyEventActions action, Keycode code) { }
    }

    public class MotionEvent : Java.Lang.Object
    {
        internal View Target;
        public MotionEventActions Action { get; internal set; }
        public float RawX { get; internal set; }
        public float RawY { get; internal set; }
    }

    /// <summary>
    /// The mode is ignored.
    /// </summary>
    public class Window { public void SetSoftInputMode(SoftInput mode) { } }
    public interface IWindowManager { Display DefaultDisplay { get; } }
    public class Display : IWindowManager
    {
        public Display DefaultDisplay => this;
        public int Width => Device.Current.ScreenWidth;
        public int Height => Device.Current.ScreenHeight;
    }

    public class View : Java.Lang.Object
    {
        internal const int RowHeight = 40;
        internal object ContextMenuOwner;
        internal View Focused;      // on a window's root: its focused view
        int height = RowHeight;

        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyle) : this(context) { }
        public View(IntPtr javaReference, JniHandleOwnership transfer) { }

        public Context Context { get; }
        public int Id { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public float Alpha { get; set; } = 1;
        public bool HorizontalScrollBarEnabled { get; set; }
        public bool ScrollbarFadingEnabled { get; set; }
        public bool VerticalFadingEdgeEnabled { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public ViewGroup Parent { get; internal set; }
        public IOnFocusChangeListener OnFocusChangeListener { get; set; }
        public event EventHandler Click;
        /// <summary>
        /// Every view reports the full screen width here, and its height stays at RowHeight until
        /// it is measured.
        /// </summary>
        public int Width => Device.Current.ScreenWidth;
        public int Height => height;
        public bool IsFocused => Root.Focused == this;
        public IBinder WindowToken => new Token();
        class Token : IBinder { }

        internal View Root => Parent == null ? this : Parent.Root;
        internal bool Shown => Visibility == ViewStates.Visible && (Parent == null || Parent.Shown);

        public void SetPadding(int left, int top, int right, int bottom) { }
        public void SetMinimumWidth(int minWidth) { }
        public void SetMinimumHeight(int minHeight) { }

        public bool RequestFocus()
        {
            var root = Root;
            // RequestFocus always succeeds here, even for a hidden or disabled view, where Android
            // returns false for a view that cannot take focus.
            if (root.Focused == this) return true;
            var old = root.Focused;
            root.Focused = this;
            old?.OnFocusChangeListener?.OnFocusChange(old, false);
            OnFocusChangeListener?.OnFocusChange(this, true);
            return true;
        }

        /// <summary>Each view of a window is laid out as one row of its own, in tree order.</summary>
        public void GetLocationOnScreen(int[] location)
        {
            location[0] = 0;
            location[1] = Root.Descendants().ToList().IndexOf(this) * RowHeight;
        }

        internal IEnumerable<View> Descendants()
        {
            yield return this;
            if (this is ViewGroup g)
                foreach (var d in g.Children.SelectMany(c => c.Descendants())) yield return d;
        }

        public View FindViewById(int id) => Descendants().FirstOrDefault(v => v.Id == id);
        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);

        public bool PerformClick()
        {
            // Android's PerformClick does not check Enabled or visibility and returns whether a
            // click listener ran. Here a disabled or hidden view ignores the click, and a shown
            // one returns true even without a listener.
            if (!Enabled || !Shown) return false;
            OnClicked();
            Click?.Invoke(this, EventArgs.Empty);
            return true;
        }
        internal virtual void OnClicked() { }

        internal void Measure(int widthMeasureSpec, int heightMeasureSpec) => OnMeasure(widthMeasureSpec, heightMeasureSpec);
        protected internal virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec) => height = MeasureSpec.GetSize(heightMeasureSpec);

        /// <summary>What the view shows, for the device's screen print; null when it shows nothing.</summary>
        internal virtual string Describe() => null;

        public interface IOnFocusChangeListener { void OnFocusChange(View v, bool hasFocus); }

        public static class MeasureSpec
        {
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
            public static int MakeMeasureSpec(int size, int mode) => size | mode;
        }
    }

    public class ViewGroup : View
    {
        internal readonly List<View> Children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        public ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// A child that already has a parent is moved here, where Android throws.
        /// </summary>
        public void AddView(View child) { child.Parent?.Children.Remove(child); child.Parent = this; Children.Add(child); }
        public void RemoveAllViews() { foreach (var c in Children) c.Parent = null; Children.Clear(); }

        public class LayoutParams
        {
            public const int MatchParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public interface IContextMenuContextMenuInfo { }

    public interface IMenuItem
    {
        int ItemId { get; }
        string Title { get; }
        bool IsEnabled { get; }
        View ActionView { get; }
        IContextMenuContextMenuInfo MenuInfo { get; }
        IMenuItem SetEnabled(bool enabled);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, int titleRes);
    }

    public interface IContextMenu : IMenu
    {
        IContextMenu SetHeaderTitle(int titleRes);
        IContextMenu SetHeaderTitle(string title);
    }

    /// <summary>An options or context menu.</summary>
    public class Menu : IContextMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();
        internal string Header;
        internal IContextMenuContextMenuInfo Info;

        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem Add(int groupId, int itemId, int order, int titleRes) =>
            AddItem(new MenuItem { ItemId = itemId, Title = Device.Current.Res.GetString(titleRes) });
        internal MenuItem AddItem(MenuItem item) { item.MenuInfo = Info; Items.Add(item); return item; }
        public IContextMenu SetHeaderTitle(int titleRes) => SetHeaderTitle(Device.Current.Res.GetString(titleRes));
        public IContextMenu SetHeaderTitle(string title) { Header = title; return this; }
    }

    public class MenuItem : IMenuItem
    {
        public int ItemId { get; internal set; }
        public string Title { get; internal set; }
        public bool IsEnabled { get; private set; } = true;
        public View ActionView { get; internal set; }
        public IContextMenuContextMenuInfo MenuInfo { get; internal set; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
    }

    public class MenuInflater
    {
        readonly Context context;
        public MenuInflater(Context context) { this.context = context; }
        public void Inflate(int menuRes, IMenu menu) => Device.Current.InflateMenu(menuRes, (Menu)menu, context);
    }

    public class LayoutInflater : Java.Lang.Object
    {
        readonly Context context;
        public LayoutInflater(Context context) { this.context = context; }
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public View Inflate(int resource, ViewGroup root, bool attachToRoot) => Device.Current.Inflate(resource, root, attachToRoot, context);
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags { None = 0 }
    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>
        /// The token and flags are ignored, and the keyboard is hidden whatever window is given.
        /// </summary>
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) { Device.Current.HideKeyboard(); return true; }
    }
}
