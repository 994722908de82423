/*
 * Drives FrmYalwaJpSetting the way a user would, and never opens it modally. Open shows the form
 * modelessly, so each test can look up controls by Name, type into them, and press OK through the
 * form's AcceptButton. The tests then check the AppSession's Cfg and LastUpdate. Expected labels
 * come from the shared CT instance. Some fields, such as the phone initials and the
 * save-only-with-phone box, write to Cfg as soon as they change. Other fields are saved only when
 * OK is pressed and every interval field is valid.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Obsalin.Shared.Models;
using Xunit;

namespace Obsalin.Tests
{
    public class SettingsDialogTests
    {
        /// <summary>
        /// A phone format whose selection turns each entered initial into a "+81"-prefixed preview
        /// in the test further down.
        /// </summary>
        const string International = "あ+81お90-1234-5678";
        static readonly CT Texts = Sunny.UI.BaseConfig<CT>.Current;

        static AppSession Session(AppSettings cfg) => new AppSession("YalwaJp", "Yalwa JP", cfg);

        /// <summary>
        /// Show, not ShowDialog, returns at once, so the test keeps control of the thread. Callers
        /// dispose the form with using.
        /// </summary>
        static FrmYalwaJpSetting Open(AppSession session)
        {
            var form = new FrmYalwaJpSetting(session);
            form.Show();
            return form;
        }

        /// <summary>
        /// The true argument searches nested controls such as tab pages. If no control has that
        /// name, indexing [0] throws.
        /// </summary>
        static Control Find(Form form, string name) => form.Controls.Find(name, true)[0];

        static string Text(Form form, string name) => Find(form, name).Text;

        static void Set(Form form, string name, string text) => Find(form, name).Text = text;

        /// <summary>
        /// UIEditForm sets AcceptButton to its OK button, whose DialogResult is OK unless the
        /// dialog's handler cancels it.
        /// </summary>
        static void PressOk(Form form) => ((Button)form.AcceptButton).PerformClick();

        [Fact]
        public void OpenShowsTheSettingsAndTheTexts()
        {
            var cfg = new AppSettings { Username = "alice", IntervalListMin = 3, IntervalDetailMax = 9, FilterUrls = "a.example,b.example", PhoneFormat = International };
            using (var form = Open(Session(cfg)))
            {
                Assert.Equal("alice", Text(form, "Username"));
                Assert.Equal("3", Text(form, "IntervalListMin"));
                Assert.Equal("9", Text(form, "IntervalDetailMax"));
                Assert.Equal("a.example,b.example", Text(form, "FilterUrls"));
                Assert.Equal(International, Text(form, "PhoneFormat"));
                // The form title, the tab caption and the label must match the shared CT texts,
                // not fixed strings.
                Assert.Equal(Texts.Options, form.Text);
                Assert.Equal(Texts.Filters, Text(form, "TabFilters"));
                Assert.Equal(Texts.FilterBlockedUrls, Text(form, "LblFilterUrls"));
            }
        }

        [Fact]
        public void OkSavesWhatIsTypedAndFillsEmptyIntervals()
        {
            var session = Session(new AppSettings());
            // LastUpdate is reset so that the check after OK proves OK stamped the time.
            session.LastUpdate = DateTime.MinValue;
            using (var form = Open(session))
            {
                Set(form, "Username", "bob");
                Set(form, "Password", "s3cret");
                foreach (var name in new[] { "IntervalListMin", "IntervalListMax", "IntervalNextPageMin", "IntervalNextPageMax", "IntervalDetailMin", "IntervalDetailMax" })
                    Set(form, name, "");
                // The trailing comma produces an empty entry, and after saving the list reads
                // "a.example,b.example" without it.
                Set(form, "FilterUrls", "a.example,b.example,");
                PressOk(form);
            }
            var cfg = session.Cfg;
            Assert.Equal("bob", cfg.Username);
            // Each cleared interval falls back to its default, in the order listed above: 2, 4,
            // 10, 20, 4, 8.
            Assert.Equal(new[] { 2, 4, 10, 20, 4, 8 }, new[] { cfg.IntervalListMin, cfg.IntervalListMax, cfg.IntervalNextPageMin, cfg.IntervalNextPageMax, cfg.IntervalDetailMin, cfg.IntervalDetailMax });
            Assert.Equal("a.example,b.example", cfg.FilterUrls);
            // The stored password differs from what was typed, yet reopening the form shows
            // "s3cret" again, so the value makes a round trip.
            Assert.NotEqual("s3cret", cfg.Password);
            Assert.NotEqual(DateTime.MinValue, session.LastUpdate);
            using (var form = Open(session))
                Assert.Equal("s3cret", Text(form, "Password"));
        }

        [Fact]
        public void OkWithAWordInAnIntervalShowsTheErrorAndSavesNothing()
        {
            var session = Session(new AppSettings());
            var log = new StringWriter();
            var listener = new TextWriterTraceListener(log);
            // The listener captures Trace output such as App.Debug writes. It is removed in
            // finally so that other tests never inherit it.
            Trace.Listeners.Add(listener);
            Form box = null;
            try
            {
                using (var form = Open(session))
                using (var timer = new Timer { Interval = 200, Enabled = true })
                {
                    // The error box is modal and blocks PressOk. This timer fires inside the box's
                    // message loop, takes the newest open form as the box, and closes it so that
                    // PressOk can return.
                    timer.Tick += (s, e) => { timer.Stop(); box = Application.OpenForms[Application.OpenForms.Count - 1]; box.Close(); };
                    Set(form, "Username", "carol");
                    Set(form, "IntervalNextPageMin", "ten");
                    PressOk(form);
                    // DialogResult None means OK was cancelled. The error box uses the dialog's
                    // own title.
                    Assert.Equal(DialogResult.None, form.DialogResult);
                    Assert.Equal(form.Text, box.Text);
                }
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }
            Assert.Contains("Line=3", log.ToString());
            // The valid username "carol" was not saved either, so one bad interval stops the whole
            // save.
            Assert.Equal("", session.Cfg.Username);
        }

        [Fact]
        public void ResetShowsTheDefaults()
        {
            var defaults = new AppSettings();
            using (var form = Open(Session(new AppSettings { Username = "dave", IntervalListMax = 30, FilterUrls = "x.example" })))
            {
                ((Button)Find(form, "BtnReset")).PerformClick();
                Assert.Equal(defaults.Username, Text(form, "Username"));
                Assert.Equal(defaults.IntervalListMax.ToString(), Text(form, "IntervalListMax"));
                Assert.Equal(defaults.FilterUrls, Text(form, "FilterUrls"));
            }
        }

        [Fact]
        public void PhoneInitialsShowWithTheFormatsPrefix()
        {
            var session = Session(new AppSettings());
            using (var form = Open(session))
            {
                ((ComboBox)Find(form, "PhoneFormat")).SelectedItem = International;
                // The separator is followed by a full-width space. The field is expected to strip
                // it to "90,80" and to write the result to Cfg straight away, without OK.
                Set(form, "FilterPhoneInitial", "90,　80");
                Assert.Equal("90,80", Text(form, "FilterPhoneInitial"));
                Assert.Equal("90,80", session.Cfg.FilterPhoneInitial);
                // Each initial gets the format's "+81" prefix and "xxxx", the entries are joined
                // with "、", then comes a space and the CT text. With no initials, only the space
                // and the text remain.
                Assert.Equal("+8190xxxx、+8180xxxx " + Texts.PhoneInitial, Text(form, "FilterPhoneInitialInfo"));
                Set(form, "FilterPhoneInitial", "");
                Assert.Equal(" " + Texts.PhoneInitial, Text(form, "FilterPhoneInitialInfo"));
            }
        }

        [Fact]
        public void TickingSaveOnlyHasPhoneSetsItAtOnce()
        {
            var session = Session(new AppSettings());
            using (var form = Open(session))
            {
                ((CheckBox)Find(form, "IsSaveOnlyHasPhone")).Checked = true;
                Assert.True(session.Cfg.IsSaveOnlyHasPhone);
            }
        }
    }
}
