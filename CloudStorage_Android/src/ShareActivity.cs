/*
 * Collects recipients and options for sharing the cloud file named by the "path" extra, then runs
 * the share in a background task. Recipients come from three sources offered in the add-contact
 * dialog: group members from FileManager.GetUsers, entries picked from the phone's contacts, or a
 * typed e-mail address. AddContactToList puts each recipient into the displayed list and into one
 * per-kind list. The share button copies the password, the read-only switch and the comment into
 * fields that the nested BackgroundWork reads in DoInBackground before it calls
 * FileManager.ShareFile. Focus and keyboard handling hides the tab headers while the password or
 * comment field is being edited.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.Text;
using System;
using pelsaZo;
using System.Linq;
using Android.Text.Format;

namespace CloudStorage_Android
{
    [Activity(Theme = "@style/Theme.Caltetix.Dialog", WindowSoftInputMode = SoftInput.AdjustResize, Label="@string/lo_share_Title")]
    public class ShareActivity : ListActivity, View.IOnFocusChangeListener, IOnKeyboardHideListener
    {
        const string LOGTAG = "Share";
        /// <summary>
        /// SHARE_MENU_GROUP is both the dialog id of the member list and the context menu group.
        /// SHARE_TYPE is both the context menu order and the BackgroundWork task type, and both
        /// constants are 0.
        /// </summary>
        const int SHARE_MENU_GROUP = 0;
        const int SHARE_MENU_CONTACT = 1;
        const int SHARE_CHOOSE = 2;
        /// <summary>
        /// Item id of the context menu's delete entry, matched in OnContextItemSelected.
        /// </summary>
        const int D_MENU_DELETE = 4;
        const int SHARE_TYPE = 0;
        /// <summary>
        /// Request code for the system contact picker, matched in OnActivityResult.
        /// </summary>
        const int CONTACT_PICKER_RESULT = 1001;

        enum ContactType { Member, Phone, Email }

        /// <summary>
        /// Static so that the nested BackgroundWork can reach it directly when it calls ShareFile.
        /// </summary>
        private static FileManager _fileManager;
        private List<UserData> users;
        /// <summary>
        /// Phone numbers and e-mails of the contact picked last; ListItemClicked indexes into it
        /// with the chooser's position.
        /// </summary>
        private List<string> candidateItems;
        /// <summary>
        /// E-mail of each known user, in the order of users; the member dialog shows this array, so
        /// a click's index maps straight back to it.
        /// </summary>
        private List<string> groupMembers;
        /// <summary>
        /// selectedItems holds every recipient as displayed. The three lists below hold the same
        /// entries split by kind, with phones without spaces.
        /// </summary>
        private List<string> selectedItems;
        private List<string> selectedUsers;
        private List<string> selectedPhones;
        private List<string> selectedEmails;
        /// <summary>
        /// The password, comment and read-only flag are set by the share button and read by
        /// BackgroundWork.
        /// </summary>
        private bool readOnly;
        /// <summary>
        /// True while the password or comment field has focus; it gates tab hiding and tap-outside
        /// keyboard dismissal.
        /// </summary>
        private bool _isKeyboardOut;

        private string path;
        private string password;
        private string comentary;

        private TextView _txtPassword;
        private TextView _txtComentary;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            RequestWindowFeature(WindowFeatures.NoTitle);

            SetContentView(Resource.Layout.ShareActivity_share);

            // Long-pressing a recipient row opens the context menu with the delete entry.
            RegisterForContextMenu(ListView);

            TabHost tabs = (TabHost)FindViewById(Resource.Id.tbh_list);
            tabs.Setup();

            TabHost.TabSpec usersTab = tabs.NewTabSpec("UsersTab");
            usersTab.SetContent(Resource.Id.lv_users);
            usersTab.SetIndicator(Resources.GetString(Resource.String.string_users));
            tabs.AddTab(usersTab);

            TabHost.TabSpec settings = tabs.NewTabSpec("SettingsTab");
            settings.SetContent(Resource.Id.lv_settings);
            settings.SetIndicator(Resources.GetString(Resource.String.string_settings));
            tabs.AddTab(settings);

            _fileManager = FileManager.GetInstance();
            // Users are loaded once here, so the member list does not change while the screen is
            // open.
            users = _fileManager.GetUsers();

            groupMembers = new List<string>();
            foreach (UserData u in users)
            {
                groupMembers.Add(string.Format("{0}", u.Email));
            }


            selectedItems = new List<string>();
            selectedUsers = new List<string>();
            selectedEmails = new List<string>();
            selectedPhones = new List<string>();

            // Each recipient added later is also pushed into this adapter by AddContactToList and
            // taken out by RemoveContactFromList.
            ListAdapter = new ArrayAdapter<string>(
                this, Resource.Layout.ContactBoxItem, selectedItems);

            path = Intent.GetStringExtra("path");

            if (ClipboardManager.IsMultiFragment)
            {
                // In the multi-fragment layout the list takes at least 90% of the screen in each
                // direction, e.g. 1152 px on a display 1280 px wide.
                ListView.SetMinimumWidth((int)(WindowManager.DefaultDisplay.Width * 0.9));
                ListView.SetMinimumHeight((int)(WindowManager.DefaultDisplay.Height * 0.9));
            }

            _txtPassword = FindViewById<TextView>(Resource.Id.et_password);
            _txtPassword.OnFocusChangeListener = this;
            _txtComentary = FindViewById<TextView>(Resource.Id.et_comentary);
            _txtComentary.OnFocusChangeListener = this;

            FindViewById(Resource.Id.btn_addContact).Click += (sender, args) =>
                {
                    ShowDialog(SHARE_CHOOSE);
                };
            FindViewById(Resource.Id.btn_shareFile).Click += OnFinishShareButtonclicked;
            // The layout reports keyboard show and hide to OnKeyboardShown and OnKeyboardHidden.
            FindViewById<ImeAutohideLayout>(Resource.Id.ll_share).SetKeyboardHiddenListener(this);
        }

        /// <summary>
        /// Row that was long-pressed, stored when the menu opens so that the delete entry knows
        /// which recipient to remove; -1 until a menu has been shown.
        /// </summary>
        private int mSelectedListItem = -1;
        public override void OnCreateContextMenu(IContextMenu menu, View v, IContextMenuContextMenuInfo info)
        {
            base.OnCreateContextMenu(menu, v, info);

            mSelectedListItem = ((AdapterView.AdapterContextMenuInfo)info).Position;
            menu.SetHeaderTitle(Resource.String.string_contact);
            menu.Add(SHARE_MENU_GROUP, D_MENU_DELETE, SHARE_TYPE, Resource.String.string_contact_delete);
        }

        public override bool OnContextItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                case D_MENU_DELETE:
                    RemoveContactFromList(mSelectedListItem);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// ShowDialog keeps one dialog per id, so this builds each dialog once and later calls
        /// reuse it. The member list therefore shows groupMembers as it was on first display.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            Dialog dialog = new Dialog(this);

            switch (id)
            {
                case SHARE_CHOOSE:
                    // The order of these items is the index that SelectionMemberItemClicked
                    // switches on; icon 0 means no icon is drawn.
                    var items = new Item[]
                    {
                        new Item(Resources.GetString(Resource.String.string_member), Resource.Drawable.user_info_menu), 
                        new Item(Resources.GetString(Resource.String.string_phonebook), Resource.Drawable.contact_info_menu),
                        new Item(Resources.GetString(Resource.String.string_email), 0)
                    };
                    MenuItems adapter = new MenuItems(this, Android.Resource.Layout.SelectDialogItem, Android.Resource.Id.Text1, items);
                    dialog = (new AlertDialog.Builder(this)
                        .SetTitle(Resource.String.title_add_contact)
                        .SetAdapter(adapter, SelectionMemberItemClicked))
                        .Create();
                    break;
                case SHARE_MENU_GROUP:
                    AlertDialog.Builder builder = new AlertDialog.Builder(this)
                        .SetTitle(Resource.String.string_contactlist)
                        .SetItems(groupMembers.ToArray(), ListMemberItemClicked);
                    dialog = builder.Create();
                    break;
            }
            return dialog;
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            if (resultCode == Result.Ok)
            {
                switch (requestCode)
                {
                    case CONTACT_PICKER_RESULT:
                        // Any failure during the lookup is caught here and nobody is added.
                        try
                        {
                            global::Android.Net.Uri result = data.Data;
                            // get the contact id from the Uri
                            string id = result.LastPathSegment;
                            // query for the contact
                            ICursor cursor = ManagedQuery(ContactsContract.Contacts.ContentUri,
                                null,
                                "_id = ?",
                                new string[] { id },
                                null);

                            //read first contact
                            cursor.MoveToFirst();
                            // hasNumber stays "0" when its column can't be read, which skips the
                            // phone query below.
                            string hasNumber = "0";

                            try
                            {
                                var name = cursor.GetString(cursor.GetColumnIndexOrThrow("display_name"));
                                hasNumber = cursor.GetString(cursor.GetColumnIndexOrThrow("has_phone_number"));
                            }
                            catch (Exception)
                            {
                            }
                            cursor.Close();

                            candidateItems = new List<string>();
                            // If exists phone number
                            if (int.Parse(hasNumber) > 0)
                            {
                                //Find the phone contact info
                                ICursor pCur = ManagedQuery(
                                    ContactsContract.CommonDataKinds.Phone.ContentUri,
                                    null,
                                    "contact_id = ?",
                                    new[] { id },
                                    null);

                                pCur.MoveToFirst();
                                
                                while (!pCur.IsAfterLast)
                                {
                                    // "data1" holds the number in the phone table and the address
                                    // in the e-mail table.
                                    string number = pCur.GetString(pCur.GetColumnIndexOrThrow("data1"));

                                    candidateItems.Add(number);
                                    pCur.MoveToNext();

                                }

                                pCur.Close();
                            }

                            // Find the email contact info
                            // use another query for getting information about email
                        
                            ICursor emailCur = ManagedQuery(
                                ContactsContract.CommonDataKinds.Email.ContentUri, null,
                                "contact_id =?",
                                new[] { id },
                                null);

                            emailCur.MoveToFirst();
                            while (!emailCur.IsAfterLast)
                            {
                                string email = emailCur.GetString(
                                    emailCur.GetColumnIndex("data1"));

                                candidateItems.Add(email);
                                emailCur.MoveToNext();

                            }

                            // if has more then 1 candidate, show a dialog to select one
                            if (candidateItems != null && candidateItems.Count > 1)
                            {
                                AlertDialog.Builder builder = new AlertDialog.Builder(this)
                                    .SetTitle(Resource.String.string_contactlist)
                                    .SetItems(candidateItems.ToArray(), ListItemClicked);
                                builder.Create();
                                builder.Show();
                            }
                            // if has only one candidate, add it to the list.
                            else if (candidateItems != null)
                            {
                                AddContactToList(candidateItems[0], (candidateItems[0].Contains("@")) ? ContactType.Email : ContactType.Phone);
                            }
                        }
                        catch (Exception)
                        {

                        }
                        break;
                }
            }
        }

        private void OnFinishShareButtonclicked(object sender, EventArgs args)
        {
            // With no recipients the button does nothing.
            if (selectedItems.Count <= 0)
            {
                return;
            }

            BackgroundWork work = new BackgroundWork(this, SHARE_TYPE);
            
            password = "";
            // A blank or whitespace-only password is sent as "".
            if (!string.IsNullOrWhiteSpace(_txtPassword.Text))
            {
                password = _txtPassword.Text;
            }

            // Before Honeycomb the layout holds a ToggleButton, otherwise a Switch; either one
            // gives the read-only flag.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                readOnly = FindViewById<ToggleButton>(Resource.Id.tbtn_updateOrReadOnly).Checked;
            }
            else
            {
                readOnly = FindViewById<Switch>(Resource.Id.swt_updateOrReadOnly).Checked;
            }


            comentary = _txtComentary.Text;

            // Execute comes last because DoInBackground reads password, readOnly and comentary
            // from this activity.
            work.Execute();
        }

        private void SelectionMemberItemClicked(object sender, DialogClickEventArgs args)
        {
            // Which follows the item order built in OnCreateDialog: 0 opens the member list, 1 the
            // system contact picker, 2 a box for a typed e-mail.
            switch (args.Which)
            {
                case 0:
                    ShowDialog(SHARE_MENU_GROUP);
                    break;
                case 1:
                    Intent contactPickerIntent = new Intent(Intent.ActionPick, ContactsContract.Contacts.ContentUri);
                    StartActivityForResult(contactPickerIntent, CONTACT_PICKER_RESULT);
                    break;
                case 2:
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle(Resource.String.title_add_email);

                    var input = new EditText(this);
                    input.InputType = global::Android.Text.InputTypes.TextVariationEmailAddress;

                    builder.SetView(input);

                    builder.SetPositiveButton(Resource.String.str_ok, delegate(object o, DialogClickEventArgs eventArgs)
                    {
                        // Typed text without "@" is dropped, unless its digits parse as a number:
                        // "12345" is then added as a phone.
                        AddContactToList(input.Text, ContactType.Email);
                    });
                    builder.Show();
                    break;
            }
        }

        private void ListMemberItemClicked(object sender, DialogClickEventArgs args)
        {
            // The index matches groupMembers because the dialog was built from that array.
            AddContactToList(groupMembers[args.Which], ContactType.Member);
        }

        private void ListItemClicked(object sender, DialogClickEventArgs args)
        {
            AddContactToList(candidateItems[args.Which], (candidateItems[args.Which].Contains("@")) ? ContactType.Email : ContactType.Phone);
        }

        public void OnKeyboardShown()
        {
            // Tabs are hidden only while one of the two text fields has focus.
            if (_isKeyboardOut)
                ChangeTabsVisibility(false);
        }

        public void OnKeyboardHidden()
        {
            if (_isKeyboardOut)
                ChangeTabsVisibility(true);
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {
            // When the finger lifts while a field is being edited, a tap outside both fields hides
            // the keyboard; the event then goes on to normal dispatch either way.
            if (ev.Action == MotionEventActions.Up && _isKeyboardOut)
            {
                //Finish password or comentary editing when user click other view
                if (!IsPointInsideView(ev.RawX, ev.RawY, _txtComentary) 
                    && !IsPointInsideView(ev.RawX, ev.RawY, _txtPassword))
                {
                    var imm = (InputMethodManager)GetSystemService(InputMethodService);
                    imm.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
                }
            }
            return base.DispatchTouchEvent(ev);
        }

        public void OnFocusChange(View v, bool hasFocus)
        {
            // Called for both the password and the comment field, so the flag follows whichever of
            // them gained or lost focus last.
            _isKeyboardOut = hasFocus;
        }

        /// <summary>
        /// Uses screen coordinates to match RawX and RawY, with the edges excluded: a view at x 100
        /// that is 50 px wide contains x 101 to 149.
        /// </summary>
        private bool IsPointInsideView(float x, float y, View view)
        {
            int[] location = new int[2];
            view.GetLocationOnScreen(location);
            int viewX = location[0];
            int viewY = location[1];

            // point is inside view bounds
            return ((x > viewX && x < (viewX + view.Width)) &&
                    (y > viewY && y < (viewY + view.Height)));
        }

        private void ChangeTabsVisibility(bool visible)
        {
            if (visible)
            {
                FindViewById(Resource.Id.ll_tabHeader).Visibility = ViewStates.Visible;
                FindViewById(Android.Resource.Id.Tabs).Visibility = ViewStates.Visible;
            }
            else
            {
                FindViewById(Resource.Id.ll_tabHeader).Visibility = ViewStates.Gone;
                FindViewById(Android.Resource.Id.Tabs).Visibility = ViewStates.Gone;
            }
        }


        private void AddContactToList(string item, ContactType type)
        {
            // Duplicates, compared by displayed text, and blank entries are ignored.
            if (selectedItems.Contains(item) || string.IsNullOrWhiteSpace(item))
            {
                return;
            }

            int number = 0;
            // Any entry whose space-free text parses as an int becomes a phone whatever type was
            // passed; "0612 345 678" gives 612345678. Longer numbers beyond int range, such as
            // eleven digits, fail the parse and keep the type passed in.
            if (int.TryParse(item.Replace(" ", ""), out number))
            {
                type = ContactType.Phone;
            }
            ArrayAdapter<string> adapter;

            switch (type)
            {
                case ContactType.Member:
                    selectedUsers.Add(item);
                    break;
                case ContactType.Email:
                    // An e-mail entry without "@" is dropped and never shown.
                    if (item.Contains("@"))
                    {
                        selectedEmails.Add(item);
                    }
                    else
                    {
                        return;
                    }
                    break;
                case ContactType.Phone:
                    // The number is stored without spaces, e.g. "12 34" gives "1234", while selectedItems
                    // keeps the text as entered; removal looks it up the same way.
                    selectedPhones.Add(item.Replace(" ", ""));
                    break;
            }
            selectedItems.Add(item);
            adapter = (ArrayAdapter<string>)ListAdapter;
            adapter.Add(item);
            adapter.NotifyDataSetChanged();
        }

        private void RemoveContactFromList(int index)
        {
            if (selectedItems[index] != null)
            {
                string user = selectedItems[index];
                selectedItems.Remove(user);
                // selectedItems no longer holds the entry, but the per-kind lists still do, so its
                // kind can still be found.
                switch (GetContactType(user))
                {
                    case ContactType.Member:
                        selectedUsers.Remove(user);
                        break;
                    case ContactType.Email:
                        selectedEmails.Remove(user);
                        break;
                    case ContactType.Phone:
                        selectedPhones.Remove(user.Replace(" ", ""));
                        break;
                }
                ArrayAdapter<string> adapter = (ArrayAdapter<string>)ListAdapter;
                adapter.Remove(user);
                adapter.NotifyDataSetChanged();
            }
        }

        private ContactType GetContactType(string user)
        {
            // Phones are checked first, with spaces removed to match how they were stored; an
            // entry found in no list throws InvalidOperationException.
            if (selectedPhones.Contains(user.Replace(" ", "")))
            {
                return ContactType.Phone;
            }
            if (selectedUsers.Contains(user))
            {
                return ContactType.Member;
            }
            if (selectedEmails.Contains(user))
            {
                return ContactType.Email;
            }
            throw new InvalidOperationException();
        }

        /// <summary>
        /// Adapter for the add-contact dialog that draws each Item's icon to the left of its text.
        /// </summary>
        class MenuItems : ArrayAdapter<Item>
        {
            Item[] items;

            public MenuItems(Context context, int resource, int textViewResourceId, Item[] items)
                : base(context, resource, textViewResourceId, items)
            {
                this.items = items;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                View view = base.GetView(position, convertView, parent);

                TextView textView = view.FindViewById<TextView>(Android.Resource.Id.Text1);

                //put the image on the TextView
                textView.SetCompoundDrawablesWithIntrinsicBounds(items[position].icon, 0, 0, 0);

                //add margin between image and text (support various screen densities)
                int dp5 = (int)(5 * Context.Resources.DisplayMetrics.Density + 0.5f);
                textView.CompoundDrawablePadding = dp5;

                return view;
            }
        }

        class Item
        {
            public string text;
            public int icon;
            public Item(string text, int icon)
            {
                this.text = text;
                this.icon = icon;
            }
            /// <summary>
            /// ArrayAdapter shows this text in the row's text view.
            /// </summary>
            public override string ToString()
            {
                return text;
            }
        }

        /// <summary>
        /// Runs the share off the UI thread; only SHARE_TYPE does any work. A cancelable progress
        /// dialog shows first, DoInBackground copies the activity's fields and calls ShareFile, and
        /// OnPostExecute closes the activity and shows a toast with the outcome.
        /// </summary>
        class BackgroundWork : AsyncTask
        {
            private ProgressDialog pr_dialog;
            private AlertDialog error_dialog;
            private int type;
            private bool result;

            string path;
            string username;
            double expirationTime;
            bool readOnly;
            string password;
            string comentary;

            private List<String> listUser;
            private List<String> listEmail;
            private List<String> listPhone;

            private ShareActivity shareActivity;

            public BackgroundWork(ShareActivity share, int type)
            {
                this.type = type;
                shareActivity = share;
            }

            protected override void OnPreExecute()
            {
                switch (type)
                {
                    case SHARE_TYPE:
                        pr_dialog = ProgressDialog.Show(shareActivity, shareActivity.Resources.GetString(Resource.String.title_ShareActivity), shareActivity.Resources.GetString(Resource.String.title_ShareActivity_doingShare), true, true);
                        break;
                }
            }

            protected override Java.Lang.Object DoInBackground(Java.Lang.Object[] @params)
            {
                switch (type)
                {
                    case SHARE_TYPE:
                        try
                        {
                            path = shareActivity.path;
                            readOnly = shareActivity.readOnly;
                            password = shareActivity.password;
                            // These are the activity's own list objects, not copies.
                            listUser = shareActivity.selectedUsers;
                            listEmail = shareActivity.selectedEmails;
                            listPhone = shareActivity.selectedPhones;
                            comentary = shareActivity.comentary;

                            username = _fileManager.User;
                            result = _fileManager.ShareFile(path, username, expirationTime, readOnly, password, comentary, listUser, listEmail, listPhone);
                        }
                        catch (Exception)
                        {
                            // Any exception from the call counts as a failed share.
                            result = false;
                        }
                        break;
                    default:
                        result = false;
                        break;
                }
                return null;
            }
            protected override void OnPostExecute(Java.Lang.Object file)
            {
                if (type == SHARE_TYPE)
                {
                    pr_dialog.Dismiss();
                    if (result)
                    {
                        // The toast uses ClipboardManager.CurrentAppContext rather than the
                        // activity that is being finished.
                        shareActivity.Finish();
                        Toast.MakeText(ClipboardManager.CurrentAppContext, ClipboardManager.CurrentAppContext.Resources.GetString(Resource.String.info_ShareActivity_success), ToastLength.Long).Show();
                    }
                    else
                    {
                        shareActivity.Finish();
                        Toast.MakeText(ClipboardManager.CurrentAppContext, ClipboardManager.CurrentAppContext.Resources.GetString(Resource.String.error_share_faile), ToastLength.Long).Show();
                    }
                }
            }
        }
    }
}
