/*
 * Opens the share screen for a text file and checks adding recipients, tab and keyboard behaviour,
 * and the record written when a share is sent. ShareNotes reads the row index of notes.txt from
 * the listing text, so the tests do not depend on row order. Sent shares are read back from
 * shares.txt in the run directory and found by a random comment.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

namespace CloudStorage.Tests
{
    public class ShareTests
    {
        /// <summary>Logged in, the share screen open on /Private/notes.txt.</summary>
        static DeviceSession ShareNotes()
        {
            var s = DeviceSession.LoggedIn();
            var priv = s.Do("item 0");
            // The regex captures the bracketed index of the notes.txt row. A long press on that
            // index opens the item menu, and its host_share entry starts the share screen.
            Assert.Contains("activity started: ShareActivity", s.Do("long " + Regex.Match(priv, @"\[(\d+)\] \[ico_txt\] ""notes.txt""").Groups[1].Value, "menu host_share"));
            return s;
        }

        [Fact]
        public void SharesWithAMemberAContactAndAnAddressAndRecordsTheShare()
        {
            var s = ShareNotes();
            // Sharing with no recipients shows no dialog.
            Assert.DoesNotContain("dialog shown", s.Do("tap btn_shareFile"));
            var chooser = s.Do("tap btn_addContact");
            Assert.Contains($"[0] [user_info_menu] \"{TestEnv.AppString("string_member")}\"", chooser);
            Assert.Contains($"[1] [contact_info_menu] \"{TestEnv.AppString("string_phonebook")}\"", chooser);
            var members = s.Do("item 0");
            // The member list leaves out the logged-in user.
            Assert.Contains("[0] \"ben@example.com\"", members);
            Assert.DoesNotContain(TestEnv.User, members);
            // Adds the first member, then enters "nobody" and then an address through the third
            // chooser entry. The saved record below shows that only the address reaches the email
            // list.
            s.Do("item 0", "tap btn_addContact", "item 2", "type - nobody", "press positive", "tap btn_addContact", "item 2", "type - x@example.com", "press positive");
            Assert.Contains("intent sent outside the app: action=android.intent.action.PICK data=content://com.android.contacts/contacts", s.Do("tap btn_addContact", "item 1"));
            // A contact with a single entry is added directly as row 2.
            Assert.Contains("[2] \"555 0101\"", s.Do("result ok content://com.android.contacts/contacts/1"));
            // This contact offers several entries, so a choice list is shown instead of a direct
            // add.
            var choice = s.Do("tap btn_addContact", "item 1", "result ok content://com.android.contacts/contacts/2");
            Assert.Contains("[2] \"eric.moss@example.com\"", choice);
            // Adds the first entry, then long-presses row 2 and takes menu entry 0 to remove the
            // earlier phone number.
            var list = s.Do("item 0", "long 2", "menu 0");
            Assert.DoesNotContain("nobody", list);
            Assert.DoesNotContain("555 0101", list);
            Assert.Contains("[2] \"+1 555-0202\"", list);

            // A random comment lets the test find its own line in shares.txt, which can hold lines
            // from earlier shares.
            string comment = "c-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // Tab 1 holds the password field, the read-only switch and the comment field. One tap
            // on the switch is recorded below as readOnly true.
            var done = s.Do("tab 1", "type et_password pw", "tap swt_updateOrReadOnly", "type et_comentary " + comment, "tap btn_shareFile");
            Assert.Contains("dialog dismissed: " + TestEnv.AppString("title_ShareActivity"), done);
            Assert.Contains("toast: " + TestEnv.AppString("info_ShareActivity_success"), done);
            var share = JsonDocument.Parse(File.ReadLines(Path.Combine(TestEnv.RunDir, "shares.txt")).Single(l => l.Contains(comment))).RootElement;
            Assert.Equal("/Private/notes.txt", share.GetProperty("path").GetString());
            Assert.Equal(TestEnv.User, share.GetProperty("username").GetString());
            Assert.Equal("pw", share.GetProperty("sharePassword").GetString());
            Assert.True(share.GetProperty("readOnly").GetBoolean());
            Assert.Equal(new[] { "ben@example.com" }, share.GetProperty("listUser").EnumerateArray().Select(e => e.GetString()));
            Assert.Equal(new[] { "x@example.com" }, share.GetProperty("listEmail").EnumerateArray().Select(e => e.GetString()));
            // The phone number is stored with the space removed, so "+1 555-0202" becomes
            // "+1555-0202".
            Assert.Equal(new[] { "+1555-0202" }, share.GetProperty("listPhone").EnumerateArray().Select(e => e.GetString()));
        }

        [Fact]
        public void TheKeyboardHidesTheTabHeadersWhileAFieldHasFocus()
        {
            var s = ShareNotes();
            // The users tab label stands in for the tab headers in the checks below.
            string tabs = "- TextView: \"" + TestEnv.AppString("string_users") + "\"";
            // Typing into a field shows the keyboard and hides the headers. Hiding the keyboard
            // brings them back.
            Assert.DoesNotContain(tabs, s.Do("tab 1", "type et_password pw"));
            Assert.Contains(tabs, s.Do("keyboard hide"));
            Assert.DoesNotContain(tabs, s.Do("type et_comentary hi"));
            // Tapping the switch leaves no keyboard shown and the headers back on screen.
            var tapped = s.Do("tap swt_updateOrReadOnly");
            Assert.DoesNotContain("(keyboard shown)", tapped);
            Assert.Contains(tabs, tapped);
        }
    }
}
