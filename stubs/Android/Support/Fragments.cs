// Stand-in for the Android support library's fragments (Android.Support.V4.App) that the app calls.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using StandIn;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager { get; }
        public FragmentActivity() { SupportFragmentManager = new FragmentManager(this); }
    }

    public class Fragment : Java.Lang.Object
    {
        public FragmentActivity Activity { get; internal set; }
        public Android.Content.Res.Resources Resources => Device.Current.Res;
        public FragmentManager FragmentManager => Activity?.SupportFragmentManager;
        public View View { get; internal set; }
        public int Id { get; internal set; }
        public string Tag { get; internal set; }
        public bool HasOptionsMenu { get; private set; }

        public void SetHasOptionsMenu(bool hasMenu) => HasOptionsMenu = hasMenu;
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo menuInfo) { }
        public virtual bool OnContextItemSelected(IMenuItem item) => false;
        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public void RegisterForContextMenu(View view) => view.ContextMenuOwner = this;
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivityForResult(Intent intent, int requestCode) => Device.Current.StartActivity(Activity, intent, requestCode, this);
    }

    /// <summary>A fragment showing a list with the id android:id/list.</summary>
    public class ListFragment : Fragment
    {
        public ListView ListView => (ListView)View?.FindViewById(Android.Resource.Id.List);
        public IListAdapter ListAdapter { get => ListView.Adapter; set => ListView.Adapter = value; }
        public virtual void OnListItemClick(ListView l, View v, int position, long id) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var frame = new FrameLayout(Activity);
            var list = new ListView(Activity) { Id = Android.Resource.Id.List };
            // The position is passed as the id too, where Android passes the adapter's item id.
            list.ItemClick = (l, v, p) => OnListItemClick(l, v, p, p);
            frame.AddView(list);
            return frame;
        }
    }

    public class FragmentManager
    {
        readonly FragmentActivity activity;
        /// <summary>The fragments added, in the order they were added.</summary>
        internal readonly List<Fragment> Added = new List<Fragment>();
        internal FragmentManager(FragmentActivity activity) { this.activity = activity; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => Added.LastOrDefault(f => f.Tag == tag);
        public Fragment FindFragmentById(int id) => Added.LastOrDefault(f => f.Id == id);

        /// <summary>Attaches a fragment and makes its view; OnActivityCreated follows once the activity is created.</summary>
        internal View Attach(Fragment fragment, int id, string tag, ViewGroup container)
        {
            fragment.Activity = activity; fragment.Id = id; fragment.Tag = tag;
            Added.Add(fragment);
            // OnCreate always gets null here, where Android passes saved state when it re-creates
            // a fragment.
            fragment.OnCreate(null);
            fragment.View = fragment.OnCreateView(new LayoutInflater(activity), container, null) ?? new FrameLayout(activity);
            return fragment.View;
        }

        internal void Replace(int containerId, Fragment fragment, string tag)
        {
            var container = (ViewGroup)activity.FindViewById(containerId);
            // Replaced fragments only lose their activity, where Android would take them through
            // their destroy callbacks.
            foreach (var old in Added.Where(f => f.Id == containerId).ToList())
            {
                Added.Remove(old);
                old.Activity = null;
            }
            container.RemoveAllViews();
            container.AddView(Attach(fragment, containerId, tag, container));
            fragment.OnActivityCreated(null);
        }
    }

    public class FragmentTransaction
    {
        readonly FragmentManager manager;
        readonly List<(int id, Fragment fragment, string tag)> replaces = new List<(int, Fragment, string)>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) { replaces.Add((containerViewId, fragment, tag)); return this; }
        /// <summary>
        /// The animations are ignored.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        /// <summary>Runs on the UI thread after the current work, as Android does.</summary>
        public int Commit()
        {
            Device.Current.Post(() => { foreach (var r in replaces) manager.Replace(r.id, r.fragment, r.tag); });
            // Commit returns 0 here, where Android returns a negative number when the transaction
            // was not added to the back stack.
            return 0;
        }
    }
}
