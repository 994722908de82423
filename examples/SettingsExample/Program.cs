using System;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Obsalin.Examples
{
    /// <summary>Opens the settings dialog as its host program would and prints what OK saves.</summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var session = new AppSession("YalwaJp", "Yalwa JP", new AppSettings());
            while (new FrmYalwaJpSetting(session).ShowDialog() == DialogResult.OK)
                Console.WriteLine(JsonConvert.SerializeObject(session.Cfg, Formatting.Indented));
        }
    }
}
