/*
 * Edits the session's settings object through a two-tab dialog. On load, the stored settings are
 * copied into the controls; the phone-format, prefix-list and phone-only handlers write to
 * Session.Cfg as soon as they run, and OK parses the interval boxes before writing every field
 * back. A guard flag keeps the phone-prefix preview from being rebuilt while the first fill is in
 * progress. After that, the preview is rebuilt whenever the phone format or prefix list changes.
 * Reset refills the controls from a freshly constructed settings object.
 */
using Obsalin.Shared.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Z.ExtensionMethods;

namespace Obsalin
{
    public partial class FrmYalwaJpSetting : Sunny.UI.UIEditForm
    {
        /// <summary>
        /// Holds the live settings object Cfg that this form reads from and writes to.
        /// </summary>
        AppSession Session;
        /// <summary>
        /// Stays false until the load handler has filled the controls, so both change handlers skip
        /// the preview during that fill. After that it stays true, so a Reset refill does rebuild
        /// the preview.
        /// </summary>
        private bool SdhInit = false;

        private System.ComponentModel.IContainer components = null;

        private Sunny.UI.UITabControl Tab1;
        private System.Windows.Forms.TabPage TabOptions;
        private System.Windows.Forms.TabPage TabFilters;
        private Sunny.UI.UITextBox FilterUrls;
        private Sunny.UI.UILabel LblFilterUrls;
        private Sunny.UI.UILabel LblSecond1;
        private Sunny.UI.UITextBox IntervalListMin;
        private Sunny.UI.UILabel LblIntervalList;
        private Sunny.UI.UILabel uiLabel11;
        private Sunny.UI.UITextBox IntervalListMax;
        private Sunny.UI.UILabel uiLabel7;
        private Sunny.UI.UITextBox IntervalNextPageMax;
        private Sunny.UI.UILabel LblSecond2;
        private Sunny.UI.UITextBox IntervalNextPageMin;
        private Sunny.UI.UILabel LblIntervalNextPage;
        private Sunny.UI.UILabel uiLabel1;
        private Sunny.UI.UITextBox IntervalDetailMax;
        private Sunny.UI.UILabel LblSecond3;
        private Sunny.UI.UITextBox IntervalDetailMin;
        private Sunny.UI.UILabel LblIntervalDetail;
        private Sunny.UI.UISymbolButton BtnReset;
        private Sunny.UI.UITextBox Password;
        private Sunny.UI.UILabel LblPassword;
        private Sunny.UI.UITextBox Username;
        private Sunny.UI.UILabel LblUsername;
        private Sunny.UI.UILabel LblLogin;
        private Sunny.UI.UILabel LblInterval;
        private Sunny.UI.UILabel LblOptions;
        private Sunny.UI.UICheckBox IsSaveOnlyHasPhone;
        private Sunny.UI.UILabel FilterPhoneInitialInfo;
        private Sunny.UI.UITextBox FilterPhoneInitial;
        private Sunny.UI.UILabel LblPhoneFormat;
        private Sunny.UI.UILabel LblFilterPhoneInitial;
        private Sunny.UI.UIComboBox PhoneFormat;

        /// <summary>
        /// Gives both tab pages the form's back colour and registers the form in App.TranslateForms
        /// before translating its captions once.
        /// </summary>
        public FrmYalwaJpSetting(AppSession session)
        {
            InitializeComponent();
            Session = session;
            TabOptions.BackColor = BackColor;
            TabFilters.BackColor = BackColor;
            App.TranslateForms.Add(this);
            TranslateForm();
        }

        /// <summary>
        /// Writes the chosen format into the settings at once rather than waiting for OK.
        /// </summary>
        private void PhoneFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            Session.Cfg.PhoneFormat = PhoneFormat.Text;
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// SetCfg runs before the flag is raised, then the preview is built once explicitly with
        /// the filled-in values.
        /// </summary>
        private void FrmYalwaJpSetting_Load(object sender, EventArgs e)
        {
            SetCfg(Session.Cfg);
            SdhInit = true;
            SetFilterPhoneInitial();
        }

        private void BtnReset_Click(object sender, EventArgs e)
        {
            SetCfg(new AppSettings());
        }

        private void IsSaveOnlyHasPhone_CheckedChanged(object sender, EventArgs e)
        {
            Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
        }

        /// <summary>
        /// The line variable records the stage reached for the error log: 0 while the phone fields
        /// are written, 2 while defaults are filled, and 3 while values are parsed and saved.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            int line = 0;
            try
            {
                Session.Cfg.PhoneFormat = PhoneFormat.Text;
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;

                line = 2;
                // Blank interval boxes get default seconds, written back into the box so the user
                // sees what was saved.
                if (IntervalListMin.Text == "") IntervalListMin.Text = "2";
                if (IntervalListMax.Text == "") IntervalListMax.Text = "4";
                if (IntervalNextPageMin.Text == "") IntervalNextPageMin.Text = "10";
                if (IntervalNextPageMax.Text == "") IntervalNextPageMax.Text = "20";
                if (IntervalDetailMin.Text == "") IntervalDetailMin.Text = "4";
                if (IntervalDetailMax.Text == "") IntervalDetailMax.Text = "8";

                // Drops a single trailing comma, so "a,b," becomes "a,b", while "a,," becomes
                // "a,".
                if (FilterUrls.Text.Right(1) == ",")
                    FilterUrls.Text = FilterUrls.Text.Left(FilterUrls.Text.Length - 1);

                line = 3;
                // All six boxes are parsed first and the results discarded, so text like "abc"
                // throws FormatException before any setting below is changed. The phone format and
                // prefix list above have already been written by then.
                foreach (var box in new[] { IntervalListMin, IntervalListMax, IntervalNextPageMin, IntervalNextPageMax, IntervalDetailMin, IntervalDetailMax })
                    Convert.ToInt32(box.Text);
                Session.Cfg.Username = Username.Text;
                // The password is stored encrypted, and SetCfg decrypts it when refilling the box.
                Session.Cfg.Password = Password.Text.EncryptRSA("");
                Session.Cfg.IsSaveOnlyHasPhone = IsSaveOnlyHasPhone.Checked;
                Session.Cfg.IntervalListMin = Convert.ToInt32(IntervalListMin.Text);
                Session.Cfg.IntervalListMax = Convert.ToInt32(IntervalListMax.Text);
                Session.Cfg.IntervalNextPageMin = Convert.ToInt32(IntervalNextPageMin.Text);
                Session.Cfg.IntervalNextPageMax = Convert.ToInt32(IntervalNextPageMax.Text);
                Session.Cfg.IntervalDetailMin = Convert.ToInt32(IntervalDetailMin.Text);
                Session.Cfg.IntervalDetailMax = Convert.ToInt32(IntervalDetailMax.Text);
                Session.Cfg.FilterUrls = FilterUrls.Text;
                // Stamped in UTC only after every field has been written without an exception.
                Session.LastUpdate = DateTime.UtcNow;
            }
            catch (Exception ex)
            {
                App.Debug($"FrmDatingOptions.btnSave_Click Line={line} Error=" + ex.Message, "FrmDatingOptions.Error");
                // Resetting DialogResult to None stops the dialog from closing with a result, so
                // the user can correct the input shown in the message box.
                DialogResult = System.Windows.Forms.DialogResult.None;
                System.Windows.Forms.MessageBox.Show(ex.Message, Text);
            }
        }

        private void FilterPhoneInitial_TextChanged(object sender, EventArgs e)
        {
            if (SdhInit) SetFilterPhoneInitial();
        }

        /// <summary>
        /// The password box is cleared first so it ends up blank when the settings hold no
        /// password. FindStringExact returns -1 for a format that isn't in the list, which leaves
        /// nothing selected.
        /// </summary>
        public void SetCfg(AppSettings cfg)
        {
            Username.Text = cfg.Username;
            Password.Text = "";
            FilterPhoneInitial.Text = cfg.FilterPhoneInitial;
            // Changing SelectedIndex can raise the format handler, which also writes into
            // Session.Cfg.
            PhoneFormat.SelectedIndex = PhoneFormat.FindStringExact(cfg.PhoneFormat);
            if (string.IsNullOrEmpty(cfg.Password) == false)
                Password.Text = cfg.Password.DecryptRSA("");
            IsSaveOnlyHasPhone.Checked = cfg.IsSaveOnlyHasPhone;
            IntervalListMin.Text = cfg.IntervalListMin.ToString();
            IntervalListMax.Text = cfg.IntervalListMax.ToString();
            IntervalNextPageMin.Text = cfg.IntervalNextPageMin.ToString();
            IntervalNextPageMax.Text = cfg.IntervalNextPageMax.ToString();
            IntervalDetailMin.Text = cfg.IntervalDetailMin.ToString();
            IntervalDetailMax.Text = cfg.IntervalDetailMax.ToString();
            FilterUrls.Text = cfg.FilterUrls;
        }

        /// <summary>
        /// Reads the current CT text set. The options caption is reused for the window, the tab and
        /// the section label, and all three seconds labels share one caption.
        /// </summary>
        public void TranslateForm()
        {
            var CT = Sunny.UI.BaseConfig<CT>.Current;

            Text = CT.Options;
            TabOptions.Text = CT.Options;
            TabFilters.Text = CT.Filters;

            LblLogin.Text = CT.Login;
            LblUsername.Text = CT.Username;
            LblPassword.Text = CT.Password;

            LblOptions.Text = CT.Options;
            IsSaveOnlyHasPhone.Text = CT.IsSaveOnlyHasPhone;

            LblInterval.Text = CT.Interval;
            LblIntervalList.Text = CT.GetList;
            LblIntervalNextPage.Text = CT.NextPage;
            LblIntervalDetail.Text = CT.GetDetail;
            LblSecond1.Text = CT.Seconds;
            LblSecond2.Text = CT.Seconds;
            LblSecond3.Text = CT.Seconds;

            LblFilterUrls.Text = CT.FilterBlockedUrls;

            BtnReset.Text = CT.ResetDefault;
        }

        /// <summary>
        /// Removes full-width spaces, stores the prefix list and shows a sample of each prefix. The
        /// prefix comes from the format text between あ and お. For a prefix "P" and list "12,34", s
        /// becomes "P12xxxx、P34xxxx". Empty items are kept, so "12," also yields "Pxxxx".
        /// </summary>
        public void SetFilterPhoneInitial()
        {
            string s = "";
            try
            {
                FilterPhoneInitial.Text = FilterPhoneInitial.Text.Replace("　", "");
                Session.Cfg.FilterPhoneInitial = FilterPhoneInitial.Text;
                if (string.IsNullOrEmpty(PhoneFormat.Text) == false && string.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                {
                    string prefix = PhoneFormat.Text.GetBetween("あ", "お");
                    if (string.IsNullOrEmpty(FilterPhoneInitial.Text) == false)
                    {
                        List<string> tels = new List<string>();
                        foreach (var text in FilterPhoneInitial.Text.Split(",", StringSplitOptions.None))
                            tels.Add(prefix + text + "xxxx");
                        s = string.Join("、", tels);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception is only logged. Because s is assigned only at the last step, the
                // info label then shows just the caption.
                App.Debug("FrmYalwaJpSetting.SetFilterPhoneInitial " + ex.Message, "FrmYalwaJpSetting.Error");
            }
            // When the format or the list is empty, s stays "" and the label shows a space
            // followed by the translated caption.
            FilterPhoneInitialInfo.Text = s + " " + Sunny.UI.BaseConfig<CT>.Current.PhoneInitial;
        }

        /// <summary>
        /// Disposes the designer component container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
