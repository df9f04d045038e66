/*
 * Signs a user in to the storage service, or asks it to send a password reminder, from a form
 * whose fields start out filled from the default shared preferences. OnCreate reads the save and
 * auto-login flags, fills the fields and may start a login at once. The login button and the
 * reminder dialog each run a BackgroundLogin task in one of its modes. The task does the network
 * work off the UI thread. On success it writes the form values and flags back to the preferences,
 * then either opens Main or, when the Log4Share extra is present, only returns Ok to the caller.
 */
using System;
using System.IO;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Preferences;
using Android.Text;
using Android.Views;
using Android.Util;
using Android.Widget;

using pelsaZo.necst;
using pelsaZo.necst.servicemanager;


namespace CloudStorage_Android {

    [Activity (Label = "Login", WindowSoftInputMode = SoftInput.StateHidden)]			
    public class LoginActivity : Activity {

        private const string LOGTAG = "Login";

        public const int LogForShare = 1;

        private Button LoginBtnLogin;
        private ImageButton LoginBtnHelp;
        private EditText txtUser;
        private EditText txtPwd;
        private TextView texHelp;
        private TextView PasswordRecover;
        private bool mSaveUser, mSavePwd, mAutoLogin; 
        private String savedUser, savedPassword;
        private Boolean isForShare;
        /// <summary>
        /// Read in OnCreate and written by BackgroundLogin after a successful login; the keys are
        /// the PREFS_ constants of Main.
        /// </summary>
        private ISharedPreferences mSettings;



        protected override void OnCreate(Bundle bundle) {
            base.OnCreate (bundle);

            // The no-title feature has to be requested before SetContentView, since Android
            // rejects window features once content is set.
            RequestWindowFeature(WindowFeatures.NoTitle);
            SetContentView (Resource.Layout.Login);

            LoginBtnLogin = FindViewById<Button> (Resource.Id.LoginBtnLogin);
            LoginBtnLogin.Click += LoginBtnLogin_Click;
            LoginBtnHelp = FindViewById<ImageButton> (Resource.Id.LoginBtnHelp);
            LoginBtnHelp.Click += LoginBtnHelp_Click;

            txtUser = FindViewById<EditText> (Resource.Id.txtLoginUser);
            txtUser.TextChanged += Credendials_TextChanged;

            txtPwd = FindViewById<EditText> (Resource.Id.txtLoginPwd);
            txtPwd.TextChanged += Credendials_TextChanged;

            texHelp = FindViewById<TextView> (Resource.Id.txtLoginHelp);
            texHelp.Click += LoginBtnHelp_Click;
            PasswordRecover = FindViewById<TextView> (Resource.Id.txtLogintPasswordRecover);
            PasswordRecover.Click += PasswordRecover_Click;

            // Show the Eula
            Eula mEula = new Eula (this);
            mEula.show ();

            mSettings = PreferenceManager.GetDefaultSharedPreferences (BaseContext);
            mSaveUser = mSettings.GetBoolean (Main.PREFS_SAVE_USER, true);
            mSavePwd = mSettings.GetBoolean (Main.PREFS_SAVE_PWD, true);
            mAutoLogin = mSettings.GetBoolean (Main.PREFS_AUTO_LOGIN, true);

            // All three flags default to true, so on a first run both fields are filled with the
            // empty default. When a branch is skipped, savedUser or savedPassword stays null, and
            // BackgroundLogin compares against these fields to decide whether FileManager must be
            // set up again.
            if (mSaveUser || mAutoLogin) {
                savedUser = mSettings.GetString (Main.PREFS_USER, "");
                txtUser.Text = savedUser;
            }
            if (mSavePwd || mAutoLogin) {
                savedPassword = mSettings.GetString (Main.PREFS_PWD, "");
                txtPwd.Text = savedPassword;
            }

            CheckBox saveCB = FindViewById<CheckBox> (Resource.Id.cbLoginAutoLog);
            saveCB.Checked = mAutoLogin;
            // One checkbox drives all three flags together; nothing is saved until a login
            // succeeds.
            saveCB.CheckedChange += (o, e) => {
                mSavePwd = saveCB.Checked;
                mSaveUser = saveCB.Checked;
                mAutoLogin = saveCB.Checked;
            };

            isForShare = Intent != null ? Intent.HasExtra("Log4Share") : false;

            // Auto-login needs all four conditions: the flag, both fields non-empty, and the Eula
            // object's hasBeenShown flag. The handler ignores its arguments, so passing null event
            // args is fine.
            if (mAutoLogin && !string.IsNullOrEmpty (txtUser.Text) && !string.IsNullOrEmpty (txtPwd.Text) && mEula.hasBeenShown) {
                LoginBtnLogin_Click(this,null);
            }

        }

        private void Credendials_TextChanged(object sender, EventArgs e) {
            // Keeps the login button enabled only while both fields hold text; clearing either one
            // disables it.
            LoginBtnLogin.Enabled = txtUser.Text.Length > 0 && txtPwd.Text.Length > 0;
        }


        private void LoginBtnLogin_Click(object sender, EventArgs e) {
            // In share mode the task signs in and finishes without opening Main.
            BackgroundLogin bckLogin = new BackgroundLogin (this, isForShare ? BackgroundLogin.LoginAndExit : BackgroundLogin.LoginWork);
            bckLogin.Execute (txtUser.Text, txtPwd.Text);
        }
                
        private void LoginBtnHelp_Click(object sender, EventArgs e) {
            int nPrivateSize = Resources.GetInteger(Resource.Integer.privateSize);
            int nMultiSize = Resources.GetInteger(Resource.Integer.multiSize);
            // The help link resource is a format string. Its placeholder gets one of two integer
            // resources, chosen by whether Main found a multi-pane layout.
            string sHelpLink = string.Format (Resources.GetString(Resource.String.helpLink),
                (ClipboardManager.IsMultiFragment ? nMultiSize : nPrivateSize));
            
            var uri = Android.Net.Uri.Parse(sHelpLink);
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);
        }

        private void PasswordRecover_Click (object sender, EventArgs e) {

            AlertDialog.Builder alert = new AlertDialog.Builder(this);

            alert.SetTitle(Resource.String.LoginPwdRemind);

            // Set an EditText view to get user input 
            EditText input = new EditText (this) {InputType = Android.Text.InputTypes.TextVariationEmailAddress};
            alert.SetView(input);

            alert.SetCancelable(true);

            // Accept hands the typed address to a task in reset mode; an empty address still runs
            // the task and ends with the error message.
            alert.SetPositiveButton(Resource.String.Accept, (o, eventArgs) => {
                BackgroundLogin bckLogin = new BackgroundLogin (this, BackgroundLogin.ResetpwdWork);
                bckLogin.Execute (input.Text);
            });

            alert.Show();
            input.RequestFocus ();
        }

        /// <summary>
        /// Runs one of three jobs, chosen by the mode given to the constructor. OnPreExecute shows
        /// a progress dialog, DoInBackground does the network call and records success in result,
        /// and OnPostExecute dismisses the dialog and reacts. The fields written in the background
        /// are read in OnPostExecute, which AsyncTask runs only after DoInBackground returns.
        /// </summary>
        private class BackgroundLogin : AsyncTask {
            public const int LoginWork = 0;
            public const int ResetpwdWork = 1;
            public const int LoginAndExit = 2;

            private ProgressDialog pr_dialog;
            private AlertDialog error_dialog;

            private string user;
            private string password;
            private bool result;
            private Boolean isForShare;
            private int _type;

            private readonly LoginActivity loginActivity;

            public BackgroundLogin(LoginActivity login, int type) {
                loginActivity = login;
                _type = type;
                isForShare = type == LoginAndExit;
            }


            protected override void OnPreExecute() {
                switch (_type) {
                    case LoginWork:
                    case LoginAndExit:
                        pr_dialog = ProgressDialog.Show (loginActivity, "", loginActivity.Resources.GetText(Resource.String.Checking), true, true);
                        // Back still cancels the checking dialog, but a touch outside it does not.
                        pr_dialog.SetCanceledOnTouchOutside (false);
                        break;
                    case ResetpwdWork:
                        pr_dialog = ProgressDialog.Show (loginActivity, "", loginActivity.Resources.GetText(Resource.String.LoginResetPwdCheck), true, true);
                        break;
                    default:
                        break;
                }
            }


            protected override Java.Lang.Object DoInBackground (params Java.Lang.Object[] @params) {
                switch (_type) {
                    case LoginWork:
                    case LoginAndExit:
                        // Values arrive in the order Execute received them: user first, then
                        // password.
                        user = @params[0].ToString();
                        password = @params[1].ToString();

                        try {
                            // Login the user
                            FileManager fileManager = FileManager.GetInstance ();
                            // The existing FileManager instance is reused only when the typed user
                            // and password equal the ones loaded at startup; a change in either,
                            // or no instance at all, makes a fresh one. If the saved values were
                            // never loaded they are null, so Equals returns false and a new
                            // instance is made.
                            if ((fileManager == null) || (!this.user.Equals(loginActivity.savedUser)) || (!this.password.Equals(loginActivity.savedPassword))) {
                                fileManager = FileManager.Initialice(this.user, this.password, loginActivity.Resources.GetText(Resource.String.appWSPublicPath), 
                                    loginActivity.Resources.GetText(Resource.String.appWSPrivatePath));
                            }

                            // Reaching this line means no exception came out of FileManager, which
                            // is the only success test here; any exception, including a rejected
                            // login, leaves result false.
                            this.result = true;
                        } catch (UnauthorizedAccessException) {
                            this.result = false;
                        } catch (Exception) {
                            this.result = false;
                        }
                        break;

                    case ResetpwdWork:
                        string userMail = @params[0].ToString();
                        // With an empty address no call is made, and result keeps its default of
                        // false.
                        if (userMail.Length > 0) {
                            wsDataWeb objWeb = new wsDataWeb ();
                            // The reminder service lives under the private web-service base path.
                            objWeb.Url = loginActivity.Resources.GetText(Resource.String.appWSPrivatePath) + "/AdvancedFeaturesAdmin/wsDataWeb.asmx";
                            try {
                                objWeb.RememberPassword(userMail);
                                this.result = true;
                            } catch (Exception) {
                                this.result = false;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // Nothing is passed to OnPostExecute; outcomes travel in the task's fields.
                return null;
            }


            protected override void OnPostExecute(Java.Lang.Object file) {
                // OnPreExecute creates this dialog in each of the three modes.
                pr_dialog.Dismiss ();

                switch (_type) {
                    case LoginWork:
                    case LoginAndExit:

                        if (result) {

                            // Save user, and passw only when it is to be remembered
                            ISharedPreferencesEditor editor = this.loginActivity.mSettings.Edit();
                            editor.PutString (Main.PREFS_USER, this.user);
                            // The password is stored only when the save-password flag is set;
                            // otherwise an empty string replaces any earlier value.
                            editor.PutString (Main.PREFS_PWD, this.loginActivity.mSavePwd ? this.password : "");
                            editor.PutBoolean (Main.PREFS_SAVE_USER, this.loginActivity.mSaveUser);
                            editor.PutBoolean (Main.PREFS_SAVE_PWD, this.loginActivity.mSavePwd);
                            editor.PutBoolean (Main.PREFS_AUTO_LOGIN, this.loginActivity.mAutoLogin);
                            editor.Commit();


                            // Start New Activity
                            if (!isForShare) {
                                loginActivity.StartActivity (typeof(Main));
                            }

                            // Ok is set in both modes, so an activity that started this one for a
                            // result can tell the login worked. Finishing removes the login screen
                            // from the back stack.
                            loginActivity.SetResult (Result.Ok);
                            loginActivity.Finish ();
                        } else {
                            // On failure the form stays open with its values, so the user can
                            // correct them and try again.
                            error_dialog = new AlertDialog.Builder (loginActivity).Create ();
                            error_dialog.SetCancelable (true);
                            error_dialog.SetMessage (loginActivity.Resources.GetText (Resource.String.LoginError));
                            error_dialog.Show ();
                        }
                        break;
                    case ResetpwdWork:
                        error_dialog = new AlertDialog.Builder (loginActivity).Create ();
                        error_dialog.SetCancelable (true);
                        // Reset mode always shows a dialog; result only picks which message it
                        // shows.
                        error_dialog.SetMessage (result ? loginActivity.Resources.GetText (Resource.String.LoginResetedPwd) 
                                                        : loginActivity.Resources.GetText (Resource.String.LoginResetedPwdError));
                        error_dialog.Show ();
                        break;
                    default:
                        break;
                }


            }
        }
    }
}
