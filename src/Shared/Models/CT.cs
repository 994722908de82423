/*
 * Holds the interface texts that the forms show. Deriving from BaseConfig<CT> gives one shared
 * instance per process through BaseConfig<CT>.Current, created with new CT() on first use. The
 * settings tests compare the dialog's title, tab and label texts with that same instance. Each
 * property has a public setter, so a change to Current is seen by every later reader.
 */
namespace Obsalin.Shared.Models
{
    /// <summary>The texts that the forms show, in English unless changed.</summary>
    public class CT : Sunny.UI.BaseConfig<CT>
    {
        public string Options { get; set; }

        public string Filters { get; set; }

        public string Login { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public string IsSaveOnlyHasPhone { get; set; }

        public string Interval { get; set; }

        public string GetList { get; set; }

        public string GetDetail { get; set; }

        public string NextPage { get; set; }

        public string Seconds { get; set; }

        public string FilterBlockedUrls { get; set; }

        public string ResetDefault { get; set; }

        /// <summary>
        /// In the tests this text follows the phone-initials preview after a single space, and it
        /// stands alone when no initials are entered.
        /// </summary>
        public string PhoneInitial { get; set; }

        /// <summary>
        /// All fourteen properties get a value here, so the instance that Current creates never
        /// holds a null text.
        /// </summary>
        public CT()
        {
            Options = "Options";
            Filters = "Filters";
            Login = "Login";
            Username = "Username";
            Password = "Password";
            IsSaveOnlyHasPhone = "Save only ads with a phone number";
            Interval = "Interval";
            GetList = "Get list";
            GetDetail = "Get detail";
            NextPage = "Next page";
            Seconds = "seconds";
            FilterBlockedUrls = "Blocked URLs (comma separated)";
            ResetDefault = "Reset default";
            PhoneInitial = "Phone number initials";
        }
    }
}
