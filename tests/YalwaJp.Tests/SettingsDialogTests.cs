using System.Windows.Forms;
using Xunit;

namespace Obsalin.Tests
{
    public class SettingsDialogTests
    {
        static FrmYalwaJpSetting Open(AppSession session)
        {
            var form = new FrmYalwaJpSetting(session);
            form.Show();
            return form;
        }

        static string Text(Form form, string name) => form.Controls.Find(name, true)[0].Text;

        [Fact]
        public void OpenShowsTheSessionsSettings()
        {
            var cfg = new AppSettings { Username = "alice", IntervalListMin = 3, IntervalDetailMax = 9 };
            using (var form = Open(new AppSession("YalwaJp", "Yalwa JP", cfg)))
            {
                Assert.Equal("alice", Text(form, "Username"));
                Assert.Equal("3", Text(form, "IntervalListMin"));
                Assert.Equal("9", Text(form, "IntervalDetailMax"));
            }
        }
    }
}
