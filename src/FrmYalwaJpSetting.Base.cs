using Obsalin.YalwaJp.Properties;
using Newtonsoft.Json;
using Sunny.UI;
using Z.ExtensionMethods;
using Newtonsoft.Json.Linq;
namespace Obsalin
{
    public partial class FrmYalwaJpSetting : UIEditForm
    {
    }
}
